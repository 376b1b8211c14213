/*
 * Holds the fixed shader catalog and the per-property slot fields shared through the static
 * members of ReplayShaderInfo. Three dictionaries give every catalogued shader a number from 0 to
 * 235. shaderNameToId maps a shader name string to its id. shaderIdToShader maps the id to the
 * Shader object that FetchShader produced for that name, and shaderToId maps that object back to
 * the id. So a name can be turned into an id, then into a Shader, then back into the same id. Two
 * blocks of 241 integer fields, SlotMaterial_ and ShaderSlotMaterial_, share one list of suffixes,
 * and every field starts at -1.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class ReplayShaderInfo
{
    /// <summary>
    /// Maps each of the 236 catalogued shader names to an id from 0 to 235, with no gaps. The other
    /// two tables use the same id for the same name, so an id found here can be passed straight to
    /// shaderIdToShader. For example, "Standard" gives 175, and shaderIdToShader[175] holds
    /// FetchShader("Standard"). Keys use the default string comparer, which is ordinal and
    /// case-sensitive, so "standard" or "Standard " (with a trailing space) is not found. Reading
    /// an unknown name through the indexer throws KeyNotFoundException, while TryGetValue returns
    /// false. To add a shader, give it the next id, 236, and add it to all three tables.
    /// </summary>
    public static Dictionary<string , int> shaderNameToId = new Dictionary< string , int>()
    {
        {"FX/Glass/Stained BumpDistort", 0},
        {"Hidden/BlendOneOne", 1},
        {"Hidden/Noise Shader RGB", 2},
        {"Toon/Basic", 3},
        {"Hidden/SeparableWeightedBlurDof34", 4},
        {"TMPro/Mobile/Bitmap", 5},
        {"Pigeon Coop Shaders/Unlit Transparent Color", 6},
        {"Hidden/ShowAlphaChannel", 7},
        {"Hidden/SunShaftsComposite", 8},
        {"Hidden/ColorCorrectionCurves", 9},
        {"Hidden/ScreenSpaceAmbientObscurance", 10},
        {"TMPro/Distance Field (Surface)", 11},
        {"Hidden/NFAA", 12},
        {"TMPro/Distance Field", 13},
        {"Hidden/Dof/TiltShiftHdrLensBlur", 14},
        {"Hidden/VignetteShader", 15},
        {"Hidden/Dof/DepthOfFieldHdr", 16},
        {"Tessellation/Bumped Specular (smooth)", 17},
        {"Hidden/MotionBlur", 18},
        {"Hidden/FastBloom", 19},
        {"TMPro/Mobile/Distance Field Overlay", 20},
        {"Hidden/Contrast Stretch Reduction", 21},
        {"Hidden/SSAA", 22},
        {"Hidden/RadialBlur", 23},
        {"StrikersEdge/InvertColors", 24},
        {"StrikersEdge/Outline", 25},
        {"Hidden/Dof/DX11Dof", 26},
        {"StrikersEdge/Distort", 27},
        {"Hidden/ContrastComposite", 28},
        {"Hidden/FXAA Preset 3", 29},
        {"Hidden/FisheyeShader", 30},
        {"Hidden/Contrast Stretch Apply", 31},
        {"TMPro/Mobile/Distance Field (Surface)", 32},
        {"StrikersEdge/Aura", 33},
        {"TMPro/Distance Field Overlay", 34},
        {"Toon/Basic Outline", 35},
        {"Hidden/Dof/DepthOfField34", 36},
        {"StrikersEdge/RadialUV", 37},
        {"Hidden/FastBlur", 38},
        {"Hidden/SSAO", 39},
        {"Hidden/ConvertDepth", 40},
        {"Hidden/ColorCorrectionCurvesSimple", 41},
        {"Hidden/Noise Shader YUV", 42},
        {"TMPro/Bitmap", 43},
        {"TMPro/Sprite", 44},
        {"Hidden/CreaseApply", 45},
        {"TMPro/Mobile/Distance Field", 46},
        {"Hidden/ChromaticAberration", 47},
        {"Hidden/GlobalFog", 48},
        {"Toon/Lit Outline", 49},
        {"Hidden/Contrast Stretch Luminance", 50},
        {"Toon/Lit", 51},
        {"Hidden/ColorCorrectionSelective", 52},
        {"Hidden/Dof/Bokeh34", 53},
        {"Hidden/CameraMotionBlurDX11", 54},
        {"Hidden/SeparableBlurPlus", 55},
        {"StrikersEdge/colorRemap", 56},
        {"Projector/Light", 57},
        {"Hidden/MultipassHollywoodFlares", 58},
        {"Hidden/BlurEffectConeTap", 59},
        {"Hidden/CameraMotionBlur", 60},
        {"Hidden/DLAA", 61},
        {"StrikersEdge/Powerup", 62},
        {"Hidden/NoiseAndGrainDX11", 63},
        {"Hidden/BrightPassFilter2", 64},
        {"Hidden/SeparableBlur", 65},
        {"Hidden/MotionBlurClear", 66},
        {"Hidden/Color Correction Effect", 67},
        {"Hidden/Grayscale Effect", 68},
        {"Hidden/Sepiatone Effect", 69},
        {"Hidden/Twirt Effect Shader", 70},
        {"Hidden/Twist Effect", 71},
        {"Hidden/Contrast Stretch Adaptation", 72},
        {"Hidden/NoiseAndGrain", 73},
        {"Pigeon Coop Shaders/Diffuse Color Mask", 74},
        {"Projector/Multiply", 75},
        {"Hidden/Vignetting", 76},
        {"TMPro/Distance Field 3", 77},
        {"Hidden/Tonemapper", 78},
        {"Hidden/BrightPassFilterForBloom", 79},
        {"Hidden/FXAA II", 80},
        {"StrikersEdge/SpriteColorRemap", 81},
        {"Hidden/ColorCorrection3DLut", 82},
        {"Hidden/LensFlareCreate", 83},
        {"Hidden/EdgeDetect", 84},
        {"Hidden/PrepareSunShaftsBlur", 85},
        {"Hidden/Blend", 86},
        {"Hidden/BlendModesOverlay", 87},
        {"StrikersEdge/AreaEffectUltimates", 88},
        {"Hidden/SimpleClear", 89},
        {"Tessellation/Bumped Specular (displacement)", 90},
        {"Hidden/FXAA III (Console)", 91},
        {"Hidden/FXAA Preset 2", 92},
        {"Hidden/BlurAndFlares", 93},
        {"Hidden/BlendForBloom", 94},
        {"Hidden/Camera-DepthNormalTexture", 95},
        {"GUI/Text Shader", 96},
        {"Hidden/BlitCopy", 97},
        {"Hidden/InternalClear", 98},
        {"Hidden/Internal-Colored", 99},
        {"Hidden/Internal-CombineDepthNormals", 100},
        {"Hidden/InternalErrorShader", 101},
        {"Hidden/Internal-Flare", 102},
        {"Hidden/Internal-GUITexture", 103},
        {"Hidden/Internal-GUITextureBlit", 104},
        {"Hidden/Internal-GUITextureClip", 105},
        {"Hidden/Internal-GUITextureClipText", 106},
        {"Hidden/Internal-Halo", 107},
        {"Hidden/Internal-PrePassCollectShadows", 108},
        {"Hidden/InternalSplashShadowBlur", 109},
        {"Hidden/InternalSplashShadowCaster", 110},
        {"Hidden/InternalSplashShadowReceiver", 111},
        {"Hidden/InternalSplashShadowReceiverSimple", 112},
        {"Sprites/Default", 113},
        {"Hidden/FrameDebuggerRenderTargetDisplay", 114},
        {"Legacy Shaders/Transparent/Bumped Diffuse", 115},
        {"Legacy Shaders/Transparent/Bumped Specular", 116},
        {"Legacy Shaders/Transparent/Diffuse", 117},
        {"Legacy Shaders/Transparent/Specular", 118},
        {"Legacy Shaders/Transparent/Parallax Diffuse", 119},
        {"Legacy Shaders/Transparent/Parallax Specular", 120},
        {"Legacy Shaders/Transparent/VertexLit", 121},
        {"Legacy Shaders/Transparent/Cutout/Bumped Diffuse", 122},
        {"Legacy Shaders/Transparent/Cutout/Bumped Specular", 123},
        {"Legacy Shaders/Transparent/Cutout/Diffuse", 124},
        {"Legacy Shaders/Transparent/Cutout/Specular", 125},
        {"Legacy Shaders/Transparent/Cutout/Soft Edge Unlit", 126},
        {"Legacy Shaders/Transparent/Cutout/VertexLit", 127},
        {"Legacy Shaders/Decal", 128},
        {"FX/Flare", 129},
        {"Legacy Shaders/Self-Illumin/Bumped Diffuse", 130},
        {"Legacy Shaders/Self-Illumin/Bumped Specular", 131},
        {"Legacy Shaders/Self-Illumin/Diffuse", 132},
        {"Legacy Shaders/Self-Illumin/Specular", 133},
        {"Legacy Shaders/Self-Illumin/Parallax Diffuse", 134},
        {"Legacy Shaders/Self-Illumin/Parallax Specular", 135},
        {"Legacy Shaders/Self-Illumin/VertexLit", 136},
        {"Hidden/Internal-DeferredReflections", 137},
        {"Hidden/Internal-DeferredShading", 138},
        {"Hidden/Internal-PrePassLighting", 139},
        {"Legacy Shaders/Lightmapped/Bumped Diffuse", 140},
        {"Legacy Shaders/Lightmapped/Bumped Specular", 141},
        {"Legacy Shaders/Lightmapped/Diffuse", 142},
        {"Legacy Shaders/Lightmapped/Specular", 143},
        {"Legacy Shaders/Lightmapped/VertexLit", 144},
        {"Legacy Shaders/Bumped Diffuse", 145},
        {"Legacy Shaders/Bumped Specular", 146},
        {"Legacy Shaders/Diffuse", 147},
        {"Legacy Shaders/Diffuse Detail", 148},
        {"Legacy Shaders/Diffuse Fast", 149},
        {"Legacy Shaders/Specular", 150},
        {"Legacy Shaders/Parallax Diffuse", 151},
        {"Legacy Shaders/Parallax Specular", 152},
        {"Legacy Shaders/VertexLit", 153},
        {"Particles/Additive", 154},
        {"Particles/~Additive-Multiply", 155},
        {"Particles/Additive (Soft)", 156},
        {"Particles/Alpha Blended", 157},
        {"Particles/Multiply", 158},
        {"Particles/Multiply (Double)", 159},
        {"Particles/Alpha Blended Premultiply", 160},
        {"Particles/VertexLit Blended", 161},
        {"Legacy Shaders/Reflective/Bumped Diffuse", 162},
        {"Legacy Shaders/Reflective/Bumped Unlit", 163},
        {"Legacy Shaders/Reflective/Bumped Specular", 164},
        {"Legacy Shaders/Reflective/Bumped VertexLit", 165},
        {"Legacy Shaders/Reflective/Diffuse", 166},
        {"Legacy Shaders/Reflective/Specular", 167},
        {"Legacy Shaders/Reflective/Parallax Diffuse", 168},
        {"Legacy Shaders/Reflective/Parallax Specular", 169},
        {"Legacy Shaders/Reflective/VertexLit", 170},
        {"Skybox/Cubemap", 171},
        {"Skybox/Procedural", 172},
        {"Skybox/6 Sided", 173},
        {"Sprites/Diffuse", 174},
        {"Standard", 175},
        {"Standard (Specular setup)", 176},
        {"Hidden/CubeBlend", 177},
        {"Hidden/CubeBlur", 178},
        {"Hidden/CubeCopy", 179},
        {"Hidden/GIDebug/TextureUV", 180},
        {"Hidden/GIDebug/UV1sAsPositions", 181},
        {"Hidden/GIDebug/VertexColors", 182},
        {"Mobile/Bumped Diffuse", 183},
        {"Mobile/Bumped Specular (1 Directional Light)", 184},
        {"Mobile/Bumped Specular", 185},
        {"Mobile/Diffuse", 186},
        {"Mobile/Unlit (Supports Lightmap)", 187},
        {"Mobile/Particles/Additive", 188},
        {"Mobile/Particles/VertexLit Blended", 189},
        {"Mobile/Particles/Alpha Blended", 190},
        {"Mobile/Particles/Multiply", 191},
        {"Mobile/Skybox", 192},
        {"Mobile/VertexLit (Only Directional Lights)", 193},
        {"Mobile/VertexLit", 194},
        {"Nature/SpeedTree", 195},
        {"Nature/SpeedTree Billboard", 196},
        {"Nature/Tree Soft Occlusion Bark", 197},
        {"Hidden/Nature/Tree Soft Occlusion Bark Rendertex", 198},
        {"Nature/Tree Soft Occlusion Leaves", 199},
        {"Hidden/Nature/Tree Soft Occlusion Leaves Rendertex", 200},
        {"Nature/Tree Creator Bark", 201},
        {"Hidden/Nature/Tree Creator Bark Optimized", 202},
        {"Hidden/Nature/Tree Creator Bark Rendertex", 203},
        {"Nature/Tree Creator Leaves", 204},
        {"Nature/Tree Creator Leaves Fast", 205},
        {"Hidden/Nature/Tree Creator Leaves Fast Optimized", 206},
        {"Hidden/Nature/Tree Creator Leaves Optimized", 207},
        {"Hidden/Nature/Tree Creator Leaves Rendertex", 208},
        {"Hidden/TerrainEngine/Details/Vertexlit", 209},
        {"Hidden/TerrainEngine/Details/WavingDoublePass", 210},
        {"Hidden/TerrainEngine/Details/BillboardWavingDoublePass", 211},
        {"Hidden/TerrainEngine/Splatmap/Diffuse-AddPass", 212},
        {"Nature/Terrain/Diffuse", 213},
        {"Hidden/TerrainEngine/Splatmap/Specular-AddPass", 214},
        {"Hidden/TerrainEngine/Splatmap/Specular-Base", 215},
        {"Nature/Terrain/Specular", 216},
        {"Hidden/TerrainEngine/Splatmap/Standard-AddPass", 217},
        {"Hidden/TerrainEngine/Splatmap/Standard-Base", 218},
        {"Nature/Terrain/Standard", 219},
        {"Hidden/TerrainEngine/BillboardTree", 220},
        {"UI/Default", 221},
        {"UI/Default Font", 222},
        {"UI/Lit/Bumped", 223},
        {"UI/Lit/Detail", 224},
        {"UI/Lit/Refraction", 225},
        {"UI/Lit/Refraction Detail", 226},
        {"UI/Lit/Transparent", 227},
        {"UI/Unlit/Detail", 228},
        {"UI/Unlit/Text", 229},
        {"UI/Unlit/Text Detail", 230},
        {"UI/Unlit/Transparent", 231},
        {"Unlit/Transparent", 232},
        {"Unlit/Transparent Cutout", 233},
        {"Unlit/Color", 234},
        {"Unlit/Texture", 235},
};

    /// <summary>
    /// Maps each id from 0 to 235 to the object FetchShader returned for that id's name in
    /// shaderNameToId. This collection initializer runs during type initialization, so the 236
    /// FetchShader calls happen once, before any static member of the class is first used. Values
    /// are stored exactly as FetchShader returned them, and a null value is accepted for a
    /// reference type, so a lookup here can give back null for a listed id. Ids outside 0 to 235
    /// are not keys, and the indexer throws KeyNotFoundException for them.
    /// </summary>
    public static Dictionary<int, Shader> shaderIdToShader = new Dictionary<int, Shader>()
    {
        {0, FetchShader("FX/Glass/Stained BumpDistort")},
        {1, FetchShader("Hidden/BlendOneOne")},
        {2, FetchShader("Hidden/Noise Shader RGB")},
        {3, FetchShader("Toon/Basic")},
        {4, FetchShader("Hidden/SeparableWeightedBlurDof34")},
        {5, FetchShader("TMPro/Mobile/Bitmap")},
        {6, FetchShader("Pigeon Coop Shaders/Unlit Transparent Color")},
        {7, FetchShader("Hidden/ShowAlphaChannel")},
        {8, FetchShader("Hidden/SunShaftsComposite")},
        {9, FetchShader("Hidden/ColorCorrectionCurves")},
        {10, FetchShader("Hidden/ScreenSpaceAmbientObscurance")},
        {11, FetchShader("TMPro/Distance Field (Surface)")},
        {12, FetchShader("Hidden/NFAA")},
        {13, FetchShader("TMPro/Distance Field")},
        {14, FetchShader("Hidden/Dof/TiltShiftHdrLensBlur")},
        {15, FetchShader("Hidden/VignetteShader")},
        {16, FetchShader("Hidden/Dof/DepthOfFieldHdr")},
        {17, FetchShader("Tessellation/Bumped Specular (smooth)")},
        {18, FetchShader("Hidden/MotionBlur")},
        {19, FetchShader("Hidden/FastBloom")},
        {20, FetchShader("TMPro/Mobile/Distance Field Overlay")},
        {21, FetchShader("Hidden/Contrast Stretch Reduction")},
        {22, FetchShader("Hidden/SSAA")},
        {23, FetchShader("Hidden/RadialBlur")},
        {24, FetchShader("StrikersEdge/InvertColors")},
        {25, FetchShader("StrikersEdge/Outline")},
        {26, FetchShader("Hidden/Dof/DX11Dof")},
        {27, FetchShader("StrikersEdge/Distort")},
        {28, FetchShader("Hidden/ContrastComposite")},
        {29, FetchShader("Hidden/FXAA Preset 3")},
        {30, FetchShader("Hidden/FisheyeShader")},
        {31, FetchShader("Hidden/Contrast Stretch Apply")},
        {32, FetchShader("TMPro/Mobile/Distance Field (Surface)")},
        {33, FetchShader("StrikersEdge/Aura")},
        {34, FetchShader("TMPro/Distance Field Overlay")},
        {35, FetchShader("Toon/Basic Outline")},
        {36, FetchShader("Hidden/Dof/DepthOfField34")},
        {37, FetchShader("StrikersEdge/RadialUV")},
        {38, FetchShader("Hidden/FastBlur")},
        {39, FetchShader("Hidden/SSAO")},
        {40, FetchShader("Hidden/ConvertDepth")},
        {41, FetchShader("Hidden/ColorCorrectionCurvesSimple")},
        {42, FetchShader("Hidden/Noise Shader YUV")},
        {43, FetchShader("TMPro/Bitmap")},
        {44, FetchShader("TMPro/Sprite")},
        {45, FetchShader("Hidden/CreaseApply")},
        {46, FetchShader("TMPro/Mobile/Distance Field")},
        {47, FetchShader("Hidden/ChromaticAberration")},
        {48, FetchShader("Hidden/GlobalFog")},
        {49, FetchShader("Toon/Lit Outline")},
        {50, FetchShader("Hidden/Contrast Stretch Luminance")},
        {51, FetchShader("Toon/Lit")},
        {52, FetchShader("Hidden/ColorCorrectionSelective")},
        {53, FetchShader("Hidden/Dof/Bokeh34")},
        {54, FetchShader("Hidden/CameraMotionBlurDX11")},
        {55, FetchShader("Hidden/SeparableBlurPlus")},
        {56, FetchShader("StrikersEdge/colorRemap")},
        {57, FetchShader("Projector/Light")},
        {58, FetchShader("Hidden/MultipassHollywoodFlares")},
        {59, FetchShader("Hidden/BlurEffectConeTap")},
        {60, FetchShader("Hidden/CameraMotionBlur")},
        {61, FetchShader("Hidden/DLAA")},
        {62, FetchShader("StrikersEdge/Powerup")},
        {63, FetchShader("Hidden/NoiseAndGrainDX11")},
        {64, FetchShader("Hidden/BrightPassFilter2")},
        {65, FetchShader("Hidden/SeparableBlur")},
        {66, FetchShader("Hidden/MotionBlurClear")},
        {67, FetchShader("Hidden/Color Correction Effect")},
        {68, FetchShader("Hidden/Grayscale Effect")},
        {69, FetchShader("Hidden/Sepiatone Effect")},
        {70, FetchShader("Hidden/Twirt Effect Shader")},
        {71, FetchShader("Hidden/Twist Effect")},
        {72, FetchShader("Hidden/Contrast Stretch Adaptation")},
        {73, FetchShader("Hidden/NoiseAndGrain")},
        {74, FetchShader("Pigeon Coop Shaders/Diffuse Color Mask")},
        {75, FetchShader("Projector/Multiply")},
        {76, FetchShader("Hidden/Vignetting")},
        {77, FetchShader("TMPro/Distance Field 3")},
        {78, FetchShader("Hidden/Tonemapper")},
        {79, FetchShader("Hidden/BrightPassFilterForBloom")},
        {80, FetchShader("Hidden/FXAA II")},
        {81, FetchShader("StrikersEdge/SpriteColorRemap")},
        {82, FetchShader("Hidden/ColorCorrection3DLut")},
        {83, FetchShader("Hidden/LensFlareCreate")},
        {84, FetchShader("Hidden/EdgeDetect")},
        {85, FetchShader("Hidden/PrepareSunShaftsBlur")},
        {86, FetchShader("Hidden/Blend")},
        {87, FetchShader("Hidden/BlendModesOverlay")},
        {88, FetchShader("StrikersEdge/AreaEffectUltimates")},
        {89, FetchShader("Hidden/SimpleClear")},
        {90, FetchShader("Tessellation/Bumped Specular (displacement)")},
        {91, FetchShader("Hidden/FXAA III (Console)")},
        {92, FetchShader("Hidden/FXAA Preset 2")},
        {93, FetchShader("Hidden/BlurAndFlares")},
        {94, FetchShader("Hidden/BlendForBloom")},
        {95, FetchShader("Hidden/Camera-DepthNormalTexture")},
        {96, FetchShader("GUI/Text Shader")},
        {97, FetchShader("Hidden/BlitCopy")},
        {98, FetchShader("Hidden/InternalClear")},
        {99, FetchShader("Hidden/Internal-Colored")},
        {100, FetchShader("Hidden/Internal-CombineDepthNormals")},
        {101, FetchShader("Hidden/InternalErrorShader")},
        {102, FetchShader("Hidden/Internal-Flare")},
        {103, FetchShader("Hidden/Internal-GUITexture")},
        {104, FetchShader("Hidden/Internal-GUITextureBlit")},
        {105, FetchShader("Hidden/Internal-GUITextureClip")},
        {106, FetchShader("Hidden/Internal-GUITextureClipText")},
        {107, FetchShader("Hidden/Internal-Halo")},
        {108, FetchShader("Hidden/Internal-PrePassCollectShadows")},
        {109, FetchShader("Hidden/InternalSplashShadowBlur")},
        {110, FetchShader("Hidden/InternalSplashShadowCaster")},
        {111, FetchShader("Hidden/InternalSplashShadowReceiver")},
        {112, FetchShader("Hidden/InternalSplashShadowReceiverSimple")},
        {113, FetchShader("Sprites/Default")},
        {114, FetchShader("Hidden/FrameDebuggerRenderTargetDisplay")},
        {115, FetchShader("Legacy Shaders/Transparent/Bumped Diffuse")},
        {116, FetchShader("Legacy Shaders/Transparent/Bumped Specular")},
        {117, FetchShader("Legacy Shaders/Transparent/Diffuse")},
        {118, FetchShader("Legacy Shaders/Transparent/Specular")},
        {119, FetchShader("Legacy Shaders/Transparent/Parallax Diffuse")},
        {120, FetchShader("Legacy Shaders/Transparent/Parallax Specular")},
        {121, FetchShader("Legacy Shaders/Transparent/VertexLit")},
        {122, FetchShader("Legacy Shaders/Transparent/Cutout/Bumped Diffuse")},
        {123, FetchShader("Legacy Shaders/Transparent/Cutout/Bumped Specular")},
        {124, FetchShader("Legacy Shaders/Transparent/Cutout/Diffuse")},
        {125, FetchShader("Legacy Shaders/Transparent/Cutout/Specular")},
        {126, FetchShader("Legacy Shaders/Transparent/Cutout/Soft Edge Unlit")},
        {127, FetchShader("Legacy Shaders/Transparent/Cutout/VertexLit")},
        {128, FetchShader("Legacy Shaders/Decal")},
        {129, FetchShader("FX/Flare")},
        {130, FetchShader("Legacy Shaders/Self-Illumin/Bumped Diffuse")},
        {131, FetchShader("Legacy Shaders/Self-Illumin/Bumped Specular")},
        {132, FetchShader("Legacy Shaders/Self-Illumin/Diffuse")},
        {133, FetchShader("Legacy Shaders/Self-Illumin/Specular")},
        {134, FetchShader("Legacy Shaders/Self-Illumin/Parallax Diffuse")},
        {135, FetchShader("Legacy Shaders/Self-Illumin/Parallax Specular")},
        {136, FetchShader("Legacy Shaders/Self-Illumin/VertexLit")},
        {137, FetchShader("Hidden/Internal-DeferredReflections")},
        {138, FetchShader("Hidden/Internal-DeferredShading")},
        {139, FetchShader("Hidden/Internal-PrePassLighting")},
        {140, FetchShader("Legacy Shaders/Lightmapped/Bumped Diffuse")},
        {141, FetchShader("Legacy Shaders/Lightmapped/Bumped Specular")},
        {142, FetchShader("Legacy Shaders/Lightmapped/Diffuse")},
        {143, FetchShader("Legacy Shaders/Lightmapped/Specular")},
        {144, FetchShader("Legacy Shaders/Lightmapped/VertexLit")},
        {145, FetchShader("Legacy Shaders/Bumped Diffuse")},
        {146, FetchShader("Legacy Shaders/Bumped Specular")},
        {147, FetchShader("Legacy Shaders/Diffuse")},
        {148, FetchShader("Legacy Shaders/Diffuse Detail")},
        {149, FetchShader("Legacy Shaders/Diffuse Fast")},
        {150, FetchShader("Legacy Shaders/Specular")},
        {151, FetchShader("Legacy Shaders/Parallax Diffuse")},
        {152, FetchShader("Legacy Shaders/Parallax Specular")},
        {153, FetchShader("Legacy Shaders/VertexLit")},
        {154, FetchShader("Particles/Additive")},
        {155, FetchShader("Particles/~Additive-Multiply")},
        {156, FetchShader("Particles/Additive (Soft)")},
        {157, FetchShader("Particles/Alpha Blended")},
        {158, FetchShader("Particles/Multiply")},
        {159, FetchShader("Particles/Multiply (Double)")},
        {160, FetchShader("Particles/Alpha Blended Premultiply")},
        {161, FetchShader("Particles/VertexLit Blended")},
        {162, FetchShader("Legacy Shaders/Reflective/Bumped Diffuse")},
        {163, FetchShader("Legacy Shaders/Reflective/Bumped Unlit")},
        {164, FetchShader("Legacy Shaders/Reflective/Bumped Specular")},
        {165, FetchShader("Legacy Shaders/Reflective/Bumped VertexLit")},
        {166, FetchShader("Legacy Shaders/Reflective/Diffuse")},
        {167, FetchShader("Legacy Shaders/Reflective/Specular")},
        {168, FetchShader("Legacy Shaders/Reflective/Parallax Diffuse")},
        {169, FetchShader("Legacy Shaders/Reflective/Parallax Specular")},
        {170, FetchShader("Legacy Shaders/Reflective/VertexLit")},
        {171, FetchShader("Skybox/Cubemap")},
        {172, FetchShader("Skybox/Procedural")},
        {173, FetchShader("Skybox/6 Sided")},
        {174, FetchShader("Sprites/Diffuse")},
        {175, FetchShader("Standard")},
        {176, FetchShader("Standard (Specular setup)")},
        {177, FetchShader("Hidden/CubeBlend")},
        {178, FetchShader("Hidden/CubeBlur")},
        {179, FetchShader("Hidden/CubeCopy")},
        {180, FetchShader("Hidden/GIDebug/TextureUV")},
        {181, FetchShader("Hidden/GIDebug/UV1sAsPositions")},
        {182, FetchShader("Hidden/GIDebug/VertexColors")},
        {183, FetchShader("Mobile/Bumped Diffuse")},
        {184, FetchShader("Mobile/Bumped Specular (1 Directional Light)")},
        {185, FetchShader("Mobile/Bumped Specular")},
        {186, FetchShader("Mobile/Diffuse")},
        {187, FetchShader("Mobile/Unlit (Supports Lightmap)")},
        {188, FetchShader("Mobile/Particles/Additive")},
        {189, FetchShader("Mobile/Particles/VertexLit Blended")},
        {190, FetchShader("Mobile/Particles/Alpha Blended")},
        {191, FetchShader("Mobile/Particles/Multiply")},
        {192, FetchShader("Mobile/Skybox")},
        {193, FetchShader("Mobile/VertexLit (Only Directional Lights)")},
        {194, FetchShader("Mobile/VertexLit")},
        {195, FetchShader("Nature/SpeedTree")},
        {196, FetchShader("Nature/SpeedTree Billboard")},
        {197, FetchShader("Nature/Tree Soft Occlusion Bark")},
        {198, FetchShader("Hidden/Nature/Tree Soft Occlusion Bark Rendertex")},
        {199, FetchShader("Nature/Tree Soft Occlusion Leaves")},
        {200, FetchShader("Hidden/Nature/Tree Soft Occlusion Leaves Rendertex")},
        {201, FetchShader("Nature/Tree Creator Bark")},
        {202, FetchShader("Hidden/Nature/Tree Creator Bark Optimized")},
        {203, FetchShader("Hidden/Nature/Tree Creator Bark Rendertex")},
        {204, FetchShader("Nature/Tree Creator Leaves")},
        {205, FetchShader("Nature/Tree Creator Leaves Fast")},
        {206, FetchShader("Hidden/Nature/Tree Creator Leaves Fast Optimized")},
        {207, FetchShader("Hidden/Nature/Tree Creator Leaves Optimized")},
        {208, FetchShader("Hidden/Nature/Tree Creator Leaves Rendertex")},
        {209, FetchShader("Hidden/TerrainEngine/Details/Vertexlit")},
        {210, FetchShader("Hidden/TerrainEngine/Details/WavingDoublePass")},
        {211, FetchShader("Hidden/TerrainEngine/Details/BillboardWavingDoublePass")},
        {212, FetchShader("Hidden/TerrainEngine/Splatmap/Diffuse-AddPass")},
        {213, FetchShader("Nature/Terrain/Diffuse")},
        {214, FetchShader("Hidden/TerrainEngine/Splatmap/Specular-AddPass")},
        {215, FetchShader("Hidden/TerrainEngine/Splatmap/Specular-Base")},
        {216, FetchShader("Nature/Terrain/Specular")},
        {217, FetchShader("Hidden/TerrainEngine/Splatmap/Standard-AddPass")},
        {218, FetchShader("Hidden/TerrainEngine/Splatmap/Standard-Base")},
        {219, FetchShader("Nature/Terrain/Standard")},
        {220, FetchShader("Hidden/TerrainEngine/BillboardTree")},
        {221, FetchShader("UI/Default")},
        {222, FetchShader("UI/Default Font")},
        {223, FetchShader("UI/Lit/Bumped")},
        {224, FetchShader("UI/Lit/Detail")},
        {225, FetchShader("UI/Lit/Refraction")},
        {226, FetchShader("UI/Lit/Refraction Detail")},
        {227, FetchShader("UI/Lit/Transparent")},
        {228, FetchShader("UI/Unlit/Detail")},
        {229, FetchShader("UI/Unlit/Text")},
        {230, FetchShader("UI/Unlit/Text Detail")},
        {231, FetchShader("UI/Unlit/Transparent")},
        {232, FetchShader("Unlit/Transparent")},
        {233, FetchShader("Unlit/Transparent Cutout")},
        {234, FetchShader("Unlit/Color")},
        {235, FetchShader("Unlit/Texture")},
};

    /// <summary>
    /// Reverse table: it maps the Shader returned by a second, separate FetchShader call for each
    /// name back to that name's id. Dictionary.Add rejects a null key and a duplicate key. So every
    /// one of these 236 calls must return a non-null object that differs from all the others, or
    /// the static initializer throws and the type fails to initialize. For the lookup to succeed,
    /// the Shader passed in must be equal under the Shader type's equality to the key stored here.
    /// Having shaderIdToShader[175] map back to 175 depends on FetchShader returning equal objects
    /// when called twice with "Standard".
    /// </summary>
    public static Dictionary<Shader, int> shaderToId = new Dictionary<Shader , int>()
    {
    { FetchShader("FX/Glass/Stained BumpDistort") ,0},
    { FetchShader("Hidden/BlendOneOne") ,1},
    { FetchShader("Hidden/Noise Shader RGB") ,2},
    { FetchShader("Toon/Basic") ,3},
    { FetchShader("Hidden/SeparableWeightedBlurDof34") ,4},
    { FetchShader("TMPro/Mobile/Bitmap") ,5},
    { FetchShader("Pigeon Coop Shaders/Unlit Transparent Color") ,6},
    { FetchShader("Hidden/ShowAlphaChannel") ,7},
    { FetchShader("Hidden/SunShaftsComposite") ,8},
    { FetchShader("Hidden/ColorCorrectionCurves") ,9},
    { FetchShader("Hidden/ScreenSpaceAmbientObscurance") ,10},
    { FetchShader("TMPro/Distance Field (Surface)") ,11},
    { FetchShader("Hidden/NFAA") ,12},
    { FetchShader("TMPro/Distance Field") ,13},
    { FetchShader("Hidden/Dof/TiltShiftHdrLensBlur") ,14},
    { FetchShader("Hidden/VignetteShader") ,15},
    { FetchShader("Hidden/Dof/DepthOfFieldHdr") ,16},
    { FetchShader("Tessellation/Bumped Specular (smooth)") ,17},
    { FetchShader("Hidden/MotionBlur") ,18},
    { FetchShader("Hidden/FastBloom") ,19},
    { FetchShader("TMPro/Mobile/Distance Field Overlay") ,20},
    { FetchShader("Hidden/Contrast Stretch Reduction") ,21},
    { FetchShader("Hidden/SSAA") ,22},
    { FetchShader("Hidden/RadialBlur") ,23},
    { FetchShader("StrikersEdge/InvertColors") ,24},
    { FetchShader("StrikersEdge/Outline") ,25},
    { FetchShader("Hidden/Dof/DX11Dof") ,26},
    { FetchShader("StrikersEdge/Distort") ,27},
    { FetchShader("Hidden/ContrastComposite") ,28},
    { FetchShader("Hidden/FXAA Preset 3") ,29},
    { FetchShader("Hidden/FisheyeShader") ,30},
    { FetchShader("Hidden/Contrast Stretch Apply") ,31},
    { FetchShader("TMPro/Mobile/Distance Field (Surface)") ,32},
    { FetchShader("StrikersEdge/Aura") ,33},
    { FetchShader("TMPro/Distance Field Overlay") ,34},
    { FetchShader("Toon/Basic Outline") ,35},
    { FetchShader("Hidden/Dof/DepthOfField34") ,36},
    { FetchShader("StrikersEdge/RadialUV") ,37},
    { FetchShader("Hidden/FastBlur") ,38},
    { FetchShader("Hidden/SSAO") ,39},
    { FetchShader("Hidden/ConvertDepth") ,40},
    { FetchShader("Hidden/ColorCorrectionCurvesSimple") ,41},
    { FetchShader("Hidden/Noise Shader YUV") ,42},
    { FetchShader("TMPro/Bitmap") ,43},
    { FetchShader("TMPro/Sprite") ,44},
    { FetchShader("Hidden/CreaseApply") ,45},
    { FetchShader("TMPro/Mobile/Distance Field") ,46},
    { FetchShader("Hidden/ChromaticAberration") ,47},
    { FetchShader("Hidden/GlobalFog") ,48},
    { FetchShader("Toon/Lit Outline") ,49},
    { FetchShader("Hidden/Contrast Stretch Luminance") ,50},
    { FetchShader("Toon/Lit") ,51},
    { FetchShader("Hidden/ColorCorrectionSelective") ,52},
    { FetchShader("Hidden/Dof/Bokeh34") ,53},
    { FetchShader("Hidden/CameraMotionBlurDX11") ,54},
    { FetchShader("Hidden/SeparableBlurPlus") ,55},
    { FetchShader("StrikersEdge/colorRemap") ,56},
    { FetchShader("Projector/Light") ,57},
    { FetchShader("Hidden/MultipassHollywoodFlares") ,58},
    { FetchShader("Hidden/BlurEffectConeTap") ,59},
    { FetchShader("Hidden/CameraMotionBlur") ,60},
    { FetchShader("Hidden/DLAA") ,61},
    { FetchShader("StrikersEdge/Powerup") ,62},
    { FetchShader("Hidden/NoiseAndGrainDX11") ,63},
    { FetchShader("Hidden/BrightPassFilter2") ,64},
    { FetchShader("Hidden/SeparableBlur") ,65},
    { FetchShader("Hidden/MotionBlurClear") ,66},
    { FetchShader("Hidden/Color Correction Effect") ,67},
    { FetchShader("Hidden/Grayscale Effect") ,68},
    { FetchShader("Hidden/Sepiatone Effect") ,69},
    { FetchShader("Hidden/Twirt Effect Shader") ,70},
    { FetchShader("Hidden/Twist Effect") ,71},
    { FetchShader("Hidden/Contrast Stretch Adaptation") ,72},
    { FetchShader("Hidden/NoiseAndGrain") ,73},
    { FetchShader("Pigeon Coop Shaders/Diffuse Color Mask") ,74},
    { FetchShader("Projector/Multiply") ,75},
    { FetchShader("Hidden/Vignetting") ,76},
    { FetchShader("TMPro/Distance Field 3") ,77},
    { FetchShader("Hidden/Tonemapper") ,78},
    { FetchShader("Hidden/BrightPassFilterForBloom") ,79},
    { FetchShader("Hidden/FXAA II") ,80},
    { FetchShader("StrikersEdge/SpriteColorRemap") ,81},
    { FetchShader("Hidden/ColorCorrection3DLut") ,82},
    { FetchShader("Hidden/LensFlareCreate") ,83},
    { FetchShader("Hidden/EdgeDetect") ,84},
    { FetchShader("Hidden/PrepareSunShaftsBlur") ,85},
    { FetchShader("Hidden/Blend") ,86},
    { FetchShader("Hidden/BlendModesOverlay") ,87},
    { FetchShader("StrikersEdge/AreaEffectUltimates") ,88},
    { FetchShader("Hidden/SimpleClear") ,89},
    { FetchShader("Tessellation/Bumped Specular (displacement)") ,90},
    { FetchShader("Hidden/FXAA III (Console)") ,91},
    { FetchShader("Hidden/FXAA Preset 2") ,92},
    { FetchShader("Hidden/BlurAndFlares") ,93},
    { FetchShader("Hidden/BlendForBloom") ,94},
    { FetchShader("Hidden/Camera-DepthNormalTexture") ,95},
    { FetchShader("GUI/Text Shader") ,96},
    { FetchShader("Hidden/BlitCopy") ,97},
    { FetchShader("Hidden/InternalClear") ,98},
    { FetchShader("Hidden/Internal-Colored") ,99},
    { FetchShader("Hidden/Internal-CombineDepthNormals") ,100},
    { FetchShader("Hidden/InternalErrorShader") ,101},
    { FetchShader("Hidden/Internal-Flare") ,102},
    { FetchShader("Hidden/Internal-GUITexture") ,103},
    { FetchShader("Hidden/Internal-GUITextureBlit") ,104},
    { FetchShader("Hidden/Internal-GUITextureClip") ,105},
    { FetchShader("Hidden/Internal-GUITextureClipText") ,106},
    { FetchShader("Hidden/Internal-Halo") ,107},
    { FetchShader("Hidden/Internal-PrePassCollectShadows") ,108},
    { FetchShader("Hidden/InternalSplashShadowBlur") ,109},
    { FetchShader("Hidden/InternalSplashShadowCaster") ,110},
    { FetchShader("Hidden/InternalSplashShadowReceiver") ,111},
    { FetchShader("Hidden/InternalSplashShadowReceiverSimple") ,112},
    { FetchShader("Sprites/Default") ,113},
    { FetchShader("Hidden/FrameDebuggerRenderTargetDisplay") ,114},
    { FetchShader("Legacy Shaders/Transparent/Bumped Diffuse") ,115},
    { FetchShader("Legacy Shaders/Transparent/Bumped Specular") ,116},
    { FetchShader("Legacy Shaders/Transparent/Diffuse") ,117},
    { FetchShader("Legacy Shaders/Transparent/Specular") ,118},
    { FetchShader("Legacy Shaders/Transparent/Parallax Diffuse") ,119},
    { FetchShader("Legacy Shaders/Transparent/Parallax Specular") ,120},
    { FetchShader("Legacy Shaders/Transparent/VertexLit") ,121},
    { FetchShader("Legacy Shaders/Transparent/Cutout/Bumped Diffuse") ,122},
    { FetchShader("Legacy Shaders/Transparent/Cutout/Bumped Specular") ,123},
    { FetchShader("Legacy Shaders/Transparent/Cutout/Diffuse") ,124},
    { FetchShader("Legacy Shaders/Transparent/Cutout/Specular") ,125},
    { FetchShader("Legacy Shaders/Transparent/Cutout/Soft Edge Unlit") ,126},
    { FetchShader("Legacy Shaders/Transparent/Cutout/VertexLit") ,127},
    { FetchShader("Legacy Shaders/Decal") ,128},
    { FetchShader("FX/Flare") ,129},
    { FetchShader("Legacy Shaders/Self-Illumin/Bumped Diffuse") ,130},
    { FetchShader("Legacy Shaders/Self-Illumin/Bumped Specular") ,131},
    { FetchShader("Legacy Shaders/Self-Illumin/Diffuse") ,132},
    { FetchShader("Legacy Shaders/Self-Illumin/Specular") ,133},
    { FetchShader("Legacy Shaders/Self-Illumin/Parallax Diffuse") ,134},
    { FetchShader("Legacy Shaders/Self-Illumin/Parallax Specular") ,135},
    { FetchShader("Legacy Shaders/Self-Illumin/VertexLit") ,136},
    { FetchShader("Hidden/Internal-DeferredReflections") ,137},
    { FetchShader("Hidden/Internal-DeferredShading") ,138},
    { FetchShader("Hidden/Internal-PrePassLighting") ,139},
    { FetchShader("Legacy Shaders/Lightmapped/Bumped Diffuse") ,140},
    { FetchShader("Legacy Shaders/Lightmapped/Bumped Specular") ,141},
    { FetchShader("Legacy Shaders/Lightmapped/Diffuse") ,142},
    { FetchShader("Legacy Shaders/Lightmapped/Specular") ,143},
    { FetchShader("Legacy Shaders/Lightmapped/VertexLit") ,144},
    { FetchShader("Legacy Shaders/Bumped Diffuse") ,145},
    { FetchShader("Legacy Shaders/Bumped Specular") ,146},
    { FetchShader("Legacy Shaders/Diffuse") ,147},
    { FetchShader("Legacy Shaders/Diffuse Detail") ,148},
    { FetchShader("Legacy Shaders/Diffuse Fast") ,149},
    { FetchShader("Legacy Shaders/Specular") ,150},
    { FetchShader("Legacy Shaders/Parallax Diffuse") ,151},
    { FetchShader("Legacy Shaders/Parallax Specular") ,152},
    { FetchShader("Legacy Shaders/VertexLit") ,153},
    { FetchShader("Particles/Additive") ,154},
    { FetchShader("Particles/~Additive-Multiply") ,155},
    { FetchShader("Particles/Additive (Soft)") ,156},
    { FetchShader("Particles/Alpha Blended") ,157},
    { FetchShader("Particles/Multiply") ,158},
    { FetchShader("Particles/Multiply (Double)") ,159},
    { FetchShader("Particles/Alpha Blended Premultiply") ,160},
    { FetchShader("Particles/VertexLit Blended") ,161},
    { FetchShader("Legacy Shaders/Reflective/Bumped Diffuse") ,162},
    { FetchShader("Legacy Shaders/Reflective/Bumped Unlit") ,163},
    { FetchShader("Legacy Shaders/Reflective/Bumped Specular") ,164},
    { FetchShader("Legacy Shaders/Reflective/Bumped VertexLit") ,165},
    { FetchShader("Legacy Shaders/Reflective/Diffuse") ,166},
    { FetchShader("Legacy Shaders/Reflective/Specular") ,167},
    { FetchShader("Legacy Shaders/Reflective/Parallax Diffuse") ,168},
    { FetchShader("Legacy Shaders/Reflective/Parallax Specular") ,169},
    { FetchShader("Legacy Shaders/Reflective/VertexLit") ,170},
    { FetchShader("Skybox/Cubemap") ,171},
    { FetchShader("Skybox/Procedural") ,172},
    { FetchShader("Skybox/6 Sided") ,173},
    { FetchShader("Sprites/Diffuse") ,174},
    { FetchShader("Standard") ,175},
    { FetchShader("Standard (Specular setup)") ,176},
    { FetchShader("Hidden/CubeBlend") ,177},
    { FetchShader("Hidden/CubeBlur") ,178},
    { FetchShader("Hidden/CubeCopy") ,179},
    { FetchShader("Hidden/GIDebug/TextureUV") ,180},
    { FetchShader("Hidden/GIDebug/UV1sAsPositions") ,181},
    { FetchShader("Hidden/GIDebug/VertexColors") ,182},
    { FetchShader("Mobile/Bumped Diffuse") ,183},
    { FetchShader("Mobile/Bumped Specular (1 Directional Light)") ,184},
    { FetchShader("Mobile/Bumped Specular") ,185},
    { FetchShader("Mobile/Diffuse") ,186},
    { FetchShader("Mobile/Unlit (Supports Lightmap)") ,187},
    { FetchShader("Mobile/Particles/Additive") ,188},
    { FetchShader("Mobile/Particles/VertexLit Blended") ,189},
    { FetchShader("Mobile/Particles/Alpha Blended") ,190},
    { FetchShader("Mobile/Particles/Multiply") ,191},
    { FetchShader("Mobile/Skybox") ,192},
    { FetchShader("Mobile/VertexLit (Only Directional Lights)") ,193},
    { FetchShader("Mobile/VertexLit") ,194},
    { FetchShader("Nature/SpeedTree") ,195},
    { FetchShader("Nature/SpeedTree Billboard") ,196},
    { FetchShader("Nature/Tree Soft Occlusion Bark") ,197},
    { FetchShader("Hidden/Nature/Tree Soft Occlusion Bark Rendertex") ,198},
    { FetchShader("Nature/Tree Soft Occlusion Leaves") ,199},
    { FetchShader("Hidden/Nature/Tree Soft Occlusion Leaves Rendertex") ,200},
    { FetchShader("Nature/Tree Creator Bark") ,201},
    { FetchShader("Hidden/Nature/Tree Creator Bark Optimized") ,202},
    { FetchShader("Hidden/Nature/Tree Creator Bark Rendertex") ,203},
    { FetchShader("Nature/Tree Creator Leaves") ,204},
    { FetchShader("Nature/Tree Creator Leaves Fast") ,205},
    { FetchShader("Hidden/Nature/Tree Creator Leaves Fast Optimized") ,206},
    { FetchShader("Hidden/Nature/Tree Creator Leaves Optimized") ,207},
    { FetchShader("Hidden/Nature/Tree Creator Leaves Rendertex") ,208},
    { FetchShader("Hidden/TerrainEngine/Details/Vertexlit") ,209},
    { FetchShader("Hidden/TerrainEngine/Details/WavingDoublePass") ,210},
    { FetchShader("Hidden/TerrainEngine/Details/BillboardWavingDoublePass") ,211},
    { FetchShader("Hidden/TerrainEngine/Splatmap/Diffuse-AddPass") ,212},
    { FetchShader("Nature/Terrain/Diffuse") ,213},
    { FetchShader("Hidden/TerrainEngine/Splatmap/Specular-AddPass") ,214},
    { FetchShader("Hidden/TerrainEngine/Splatmap/Specular-Base") ,215},
    { FetchShader("Nature/Terrain/Specular") ,216},
    { FetchShader("Hidden/TerrainEngine/Splatmap/Standard-AddPass") ,217},
    { FetchShader("Hidden/TerrainEngine/Splatmap/Standard-Base") ,218},
    { FetchShader("Nature/Terrain/Standard") ,219},
    { FetchShader("Hidden/TerrainEngine/BillboardTree") ,220},
    { FetchShader("UI/Default") ,221},
    { FetchShader("UI/Default Font") ,222},
    { FetchShader("UI/Lit/Bumped") ,223},
    { FetchShader("UI/Lit/Detail") ,224},
    { FetchShader("UI/Lit/Refraction") ,225},
    { FetchShader("UI/Lit/Refraction Detail") ,226},
    { FetchShader("UI/Lit/Transparent") ,227},
    { FetchShader("UI/Unlit/Detail") ,228},
    { FetchShader("UI/Unlit/Text") ,229},
    { FetchShader("UI/Unlit/Text Detail") ,230},
    { FetchShader("UI/Unlit/Transparent") ,231},
    { FetchShader("Unlit/Transparent") ,232},
    { FetchShader("Unlit/Transparent Cutout") ,233},
    { FetchShader("Unlit/Color") ,234},
    { FetchShader("Unlit/Texture") ,235}
    };

    /// <summary>
    /// Opens the SlotMaterial_ block of 241 public static mutable integers. Every one is
    /// initialized to -1, and no code in this file assigns them. Any other value therefore comes
    /// from a later write to the field. Because the fields are static, one value is shared by every
    /// user of ReplayShaderInfo, not stored per instance.
    /// </summary>
    public static int SlotMaterial_f_BumpAmt=-1;
    /// <summary>
    /// Separate from SlotMaterial_t_MainTexBlurred further down. Each name has its own storage, so
    /// setting one never changes the other.
    /// </summary>
    public static int SlotMaterial_t_MainTex=-1;
    /// <summary>
    /// Distinct from SlotMaterial_t_DetailBump, SlotMaterial_t_MainBump and
    /// SlotMaterial_t_BumpSpecMap, which all hold their own values starting at -1.
    /// </summary>
    public static int SlotMaterial_t_BumpMap=-1;
    public static int SlotMaterial_t_GrainTex=-1;
    public static int SlotMaterial_t_ScratchTex=-1;
    /// <summary>
    /// SlotMaterial_c_Color is a different field from SlotMaterial_c_TintColor, SlotMaterial_c_Tint
    /// and the other _Color-suffixed slots below. Each keeps its own -1 default until written.
    /// </summary>
    public static int SlotMaterial_c_Color=-1;
    public static int SlotMaterial_t_ToonShade=-1;
    public static int SlotMaterial_t_TapMedium=-1;
    public static int SlotMaterial_t_TapLow=-1;
    public static int SlotMaterial_t_TapHigh=-1;
    public static int SlotMaterial_f_DiffusePower=-1;
    /// <summary>
    /// The five stencil-related slots that follow sit next to each other, but nothing in this file
    /// links their values. Each starts at -1 independently.
    /// </summary>
    public static int SlotMaterial_f_StencilComp=-1;
    public static int SlotMaterial_f_Stencil=-1;
    public static int SlotMaterial_f_StencilOp=-1;
    public static int SlotMaterial_f_StencilWriteMask=-1;
    public static int SlotMaterial_f_StencilReadMask=-1;
    public static int SlotMaterial_f_ColorMask=-1;
    public static int SlotMaterial_t_EdgeTex=-1;
    public static int SlotMaterial_t_ColorBuffer=-1;
    public static int SlotMaterial_t_Skybox=-1;
    public static int SlotMaterial_t_RgbTex=-1;
    public static int SlotMaterial_t_ZCurve=-1;
    public static int SlotMaterial_t_RgbDepthTex=-1;
    /// <summary>
    /// A run of Face and Outline slots begins here and continues to SlotMaterial_f_Ambient. Like
    /// every field in the block, each starts at -1 and is assigned nowhere in this file.
    /// </summary>
    public static int SlotMaterial_t_FaceTex=-1;
    public static int SlotMaterial_f_FaceUVSpeedX=-1;
    public static int SlotMaterial_f_FaceUVSpeedY=-1;
    /// <summary>
    /// Not the same field as SlotMaterial_c_ReflectFaceColor below. The two names differ only by
    /// the Reflect part, so take care when searching or renaming.
    /// </summary>
    public static int SlotMaterial_c_FaceColor=-1;
    public static int SlotMaterial_f_FaceDilate=-1;
    public static int SlotMaterial_c_OutlineColor=-1;
    public static int SlotMaterial_t_OutlineTex=-1;
    public static int SlotMaterial_f_OutlineUVSpeedX=-1;
    public static int SlotMaterial_f_OutlineUVSpeedY=-1;
    public static int SlotMaterial_f_OutlineWidth=-1;
    public static int SlotMaterial_f_OutlineSoftness=-1;
    public static int SlotMaterial_f_Bevel=-1;
    public static int SlotMaterial_f_BevelOffset=-1;
    public static int SlotMaterial_f_BevelWidth=-1;
    public static int SlotMaterial_f_BevelClamp=-1;
    public static int SlotMaterial_f_BevelRoundness=-1;
    public static int SlotMaterial_f_BumpOutline=-1;
    public static int SlotMaterial_f_BumpFace=-1;
    public static int SlotMaterial_c_ReflectFaceColor=-1;
    public static int SlotMaterial_c_ReflectOutlineColor=-1;
    public static int SlotMaterial_t_Cube=-1;
    public static int SlotMaterial_v_EnvMatrixRotation=-1;
    /// <summary>
    /// SlotMaterial_c_SpecColor, SlotMaterial_c_SpecularColor and SlotMaterial_c_Specular are three
    /// independent fields. A search for "Spec" matches all three.
    /// </summary>
    public static int SlotMaterial_c_SpecColor=-1;
    public static int SlotMaterial_f_FaceShininess=-1;
    public static int SlotMaterial_f_OutlineShininess=-1;
    public static int SlotMaterial_c_GlowColor=-1;
    public static int SlotMaterial_f_GlowOffset=-1;
    public static int SlotMaterial_f_GlowInner=-1;
    public static int SlotMaterial_f_GlowOuter=-1;
    public static int SlotMaterial_f_GlowPower=-1;
    /// <summary>
    /// SlotMaterial_f_WeightNormal and SlotMaterial_f_WeightBold are separate fields with the same
    /// -1 start value.
    /// </summary>
    public static int SlotMaterial_f_WeightNormal=-1;
    public static int SlotMaterial_f_WeightBold=-1;
    public static int SlotMaterial_f_ShaderFlags=-1;
    /// <summary>
    /// The three ScaleRatio slots, A, B and C, are separate fields, each starting at -1.
    /// </summary>
    public static int SlotMaterial_f_ScaleRatioA=-1;
    public static int SlotMaterial_f_ScaleRatioB=-1;
    public static int SlotMaterial_f_ScaleRatioC=-1;
    public static int SlotMaterial_f_TextureWidth=-1;
    public static int SlotMaterial_f_TextureHeight=-1;
    public static int SlotMaterial_f_GradientScale=-1;
    public static int SlotMaterial_f_ScaleX=-1;
    public static int SlotMaterial_f_ScaleY=-1;
    public static int SlotMaterial_f_PerspectiveFilter=-1;
    public static int SlotMaterial_f_VertexOffsetX=-1;
    public static int SlotMaterial_f_VertexOffsetY=-1;
    public static int SlotMaterial_t_BlurTex=-1;
    public static int SlotMaterial_f_LightAngle=-1;
    public static int SlotMaterial_c_SpecularColor=-1;
    public static int SlotMaterial_f_SpecularPower=-1;
    public static int SlotMaterial_f_Reflectivity=-1;
    public static int SlotMaterial_f_Diffuse=-1;
    public static int SlotMaterial_f_Ambient=-1;
    public static int SlotMaterial_c_UnderlayColor=-1;
    public static int SlotMaterial_f_UnderlayOffsetX=-1;
    public static int SlotMaterial_f_UnderlayOffsetY=-1;
    public static int SlotMaterial_f_UnderlayDilate=-1;
    public static int SlotMaterial_f_UnderlaySoftness=-1;
    /// <summary>
    /// SlotMaterial_v_MaskCoord and SlotMaterial_v_ClipRect are distinct from the texture-style
    /// SlotMaterial_t_MaskTex and SlotMaterial_t_Mask further down.
    /// </summary>
    public static int SlotMaterial_v_MaskCoord=-1;
    public static int SlotMaterial_v_ClipRect=-1;
    public static int SlotMaterial_f_MaskSoftnessX=-1;
    public static int SlotMaterial_f_MaskSoftnessY=-1;
    public static int SlotMaterial_t_FgOverlap=-1;
    public static int SlotMaterial_t_LowRez=-1;
    /// <summary>
    /// Separate from SlotMaterial_f_FaceShininess and SlotMaterial_f_OutlineShininess above, even
    /// though all three contain Shininess.
    /// </summary>
    public static int SlotMaterial_f_Shininess=-1;
    public static int SlotMaterial_f_EdgeLength=-1;
    /// <summary>
    /// SlotMaterial_f_Smoothness is its own field, apart from the numbered
    /// SlotMaterial_f_Smoothness0 to SlotMaterial_f_Smoothness3 near the end of the block.
    /// </summary>
    public static int SlotMaterial_f_Smoothness=-1;
    public static int SlotMaterial_f_AccumOrig=-1;
    public static int SlotMaterial_t_Bloom=-1;
    /// <summary>
    /// This name has no underscore between f and PixelSnap, unlike most slots. Code must use it
    /// exactly as written, and a pattern that expects "f_" will not match it.
    /// </summary>
    public static int SlotMaterial_fPixelSnap=-1;
    public static int SlotMaterial_t_BlurredColor=-1;
    public static int SlotMaterial_t_FgCocMask=-1;
    /// <summary>
    /// The DistortTex, DistortStrength, DistortAmplitude and DistortFrequency slots are four
    /// unrelated integers here. Each starts at -1.
    /// </summary>
    public static int SlotMaterial_t_DistortTex=-1;
    public static int SlotMaterial_f_DistortStrength=-1;
    public static int SlotMaterial_t_MainTexBlurred=-1;
    public static int SlotMaterial_t_AdaptTex=-1;
    public static int SlotMaterial_c_AuraColor=-1;
    public static int SlotMaterial_v_ReferencePoint=-1;
    public static int SlotMaterial_f_DistortAmplitude=-1;
    public static int SlotMaterial_f_DistortFrequency=-1;
    public static int SlotMaterial_f_AmplitudeDistance=-1;
    /// <summary>
    /// SlotMaterial_v_FXTime, like every slot, is a plain static int initialized to -1. Nothing in
    /// this file updates it over time.
    /// </summary>
    public static int SlotMaterial_v_FXTime=-1;
    public static int SlotMaterial_f_Outline=-1;
    public static int SlotMaterial_t_TapLowBackground=-1;
    public static int SlotMaterial_t_TapLowForeground=-1;
    public static int SlotMaterial_f_Angle=-1;
    public static int SlotMaterial_t_RandomTexture=-1;
    public static int SlotMaterial_t_SSAO=-1;
    public static int SlotMaterial_f_UseUIAlphaClip=-1;
    public static int SlotMaterial_t_HrDepthTex=-1;
    public static int SlotMaterial_t_LrDepthTex=-1;
    /// <summary>
    /// SlotMaterial_t_MaskTex and SlotMaterial_t_Mask, which comes later, are two different fields.
    /// Their names differ only by the Tex suffix.
    /// </summary>
    public static int SlotMaterial_t_MaskTex=-1;
    /// <summary>
    /// SlotMaterial_t_Ramp and SlotMaterial_t_RampTex are separate fields. Writing one leaves the
    /// other at its own value.
    /// </summary>
    public static int SlotMaterial_t_Ramp=-1;
    public static int SlotMaterial_t_Source=-1;
    public static int SlotMaterial_t_NoiseTex=-1;
    public static int SlotMaterial_t_VelTex=-1;
    public static int SlotMaterial_t_NeighbourMaxTex=-1;
    /// <summary>
    /// A Remap group starts here and continues through SlotMaterial_c_RemapColorModulation, with
    /// SlotMaterial_c_RemapColor later on. Each of these names is a separate field.
    /// </summary>
    public static int SlotMaterial_t_RemapTex=-1;
    public static int SlotMaterial_f_RemapStrength=-1;
    public static int SlotMaterial_t_RemapStrengthMask=-1;
    public static int SlotMaterial_c_RemapColorModulation=-1;
    public static int SlotMaterial_t_ShadowTex=-1;
    public static int SlotMaterial_t_FalloffTex=-1;
    public static int SlotMaterial_t_NonBlurredTex=-1;
    public static int SlotMaterial_t_EffectTex=-1;
    public static int SlotMaterial_f_TimeDisplacement=-1;
    public static int SlotMaterial_t_RampTex=-1;
    public static int SlotMaterial_t_CurTex=-1;
    public static int SlotMaterial_t_Mask=-1;
    public static int SlotMaterial_t_VignetteTex=-1;
    public static int SlotMaterial_t_SmallTex=-1;
    public static int SlotMaterial_t_Curve=-1;
    public static int SlotMaterial_c_RemapColor=-1;
    public static int SlotMaterial_t_Overlay=-1;
    /// <summary>
    /// Like SlotMaterial_fPixelSnap, this name and the next one have no underscore after f, so they
    /// must be referenced exactly as spelled.
    /// </summary>
    public static int SlotMaterial_fSaturation=-1;
    /// <summary>
    /// SlotMaterial_fValue and SlotMaterial_f_value further down are different identifiers, because
    /// C# names are case-sensitive and the underscore differs. Merging or renaming them into one
    /// name would produce a duplicate member and fail to compile.
    /// </summary>
    public static int SlotMaterial_fValue=-1;
    public static int SlotMaterial_f_Parallax=-1;
    public static int SlotMaterial_t_ParallaxMap=-1;
    public static int SlotMaterial_f_EdgeThresholdMin=-1;
    public static int SlotMaterial_f_EdgeThreshold=-1;
    public static int SlotMaterial_f_EdgeSharpness=-1;
    /// <summary>
    /// Distinct from SlotMaterial_f_HalfOverCutoff below. Each holds its own value.
    /// </summary>
    public static int SlotMaterial_f_Cutoff=-1;
    /// <summary>
    /// The slots from SrcBlend to ZBias are six independent fields. All start at -1.
    /// </summary>
    public static int SlotMaterial_f_SrcBlend=-1;
    public static int SlotMaterial_f_DstBlend=-1;
    public static int SlotMaterial_f_ZWrite=-1;
    public static int SlotMaterial_f_ZTest=-1;
    public static int SlotMaterial_f_Cull=-1;
    public static int SlotMaterial_f_ZBias=-1;
    public static int SlotMaterial_t_ShadowMapTexture=-1;
    /// <summary>
    /// SlotMaterial_c_Emission and SlotMaterial_f_Emission on the next line share the word Emission
    /// but differ in the middle letter, so they are separate fields. SlotMaterial_c_EmissionColor
    /// and SlotMaterial_c_EmisColor are two more distinct fields.
    /// </summary>
    public static int SlotMaterial_c_Emission=-1;
    public static int SlotMaterial_f_Emission=-1;
    public static int SlotMaterial_t_DecalTex=-1;
    public static int SlotMaterial_t_Illum=-1;
    /// <summary>
    /// The two LightTexture slots differ only by the B before 0. Each is a separate field.
    /// </summary>
    public static int SlotMaterial_t_LightTexture0=-1;
    public static int SlotMaterial_t_LightTextureB0=-1;
    public static int SlotMaterial_t_LightMap=-1;
    public static int SlotMaterial_t_Detail=-1;
    public static int SlotMaterial_c_TintColor=-1;
    public static int SlotMaterial_f_InvFade=-1;
    public static int SlotMaterial_c_EmisColor=-1;
    public static int SlotMaterial_c_ReflectColor=-1;
    public static int SlotMaterial_c_Tint=-1;
    public static int SlotMaterial_f_Exposure=-1;
    public static int SlotMaterial_f_Rotation=-1;
    /// <summary>
    /// SlotMaterial_t_Tex is separate from SlotMaterial_t_TexA and SlotMaterial_t_TexB, which
    /// appear later in the block.
    /// </summary>
    public static int SlotMaterial_t_Tex=-1;
    public static int SlotMaterial_f_SunDisk=-1;
    public static int SlotMaterial_f_SunSize=-1;
    public static int SlotMaterial_f_AtmosphereThickness=-1;
    public static int SlotMaterial_c_SkyTint=-1;
    public static int SlotMaterial_c_GroundColor=-1;
    /// <summary>
    /// The six skybox face slots, Front, Back, Left, Right, Up and Down, are listed in that order.
    /// Each is an independent field starting at -1.
    /// </summary>
    public static int SlotMaterial_t_FrontTex=-1;
    public static int SlotMaterial_t_BackTex=-1;
    public static int SlotMaterial_t_LeftTex=-1;
    public static int SlotMaterial_t_RightTex=-1;
    public static int SlotMaterial_t_UpTex=-1;
    public static int SlotMaterial_t_DownTex=-1;
    /// <summary>
    /// SlotMaterial_f_Glossiness and SlotMaterial_f_Metallic are distinct from the numbered
    /// Metallic0 to Metallic3 slots and from SlotMaterial_t_MetallicGlossMap and
    /// SlotMaterial_t_MetallicTex.
    /// </summary>
    public static int SlotMaterial_f_Glossiness=-1;
    public static int SlotMaterial_f_Metallic=-1;
    public static int SlotMaterial_t_MetallicGlossMap=-1;
    public static int SlotMaterial_f_BumpScale=-1;
    public static int SlotMaterial_f_OcclusionStrength=-1;
    public static int SlotMaterial_t_OcclusionMap=-1;
    public static int SlotMaterial_c_EmissionColor=-1;
    public static int SlotMaterial_t_EmissionMap=-1;
    /// <summary>
    /// The Detail slots here, DetailMask, DetailAlbedoMap, DetailNormalMapScale and
    /// DetailNormalMap, are separate from SlotMaterial_t_Detail, SlotMaterial_t_DetailTex and
    /// SlotMaterial_t_DetailBump elsewhere in the block.
    /// </summary>
    public static int SlotMaterial_t_DetailMask=-1;
    public static int SlotMaterial_t_DetailAlbedoMap=-1;
    public static int SlotMaterial_f_DetailNormalMapScale=-1;
    public static int SlotMaterial_t_DetailNormalMap=-1;
    public static int SlotMaterial_f_UVSec=-1;
    public static int SlotMaterial_f_Mode=-1;
    public static int SlotMaterial_t_SpecGlossMap=-1;
    public static int SlotMaterial_t_TexA=-1;
    public static int SlotMaterial_t_TexB=-1;
    /// <summary>
    /// Lowercase "value". This is a different identifier from SlotMaterial_fValue above, and the
    /// two never share a value.
    /// </summary>
    public static int SlotMaterial_f_value=-1;
    public static int SlotMaterial_f_Texel=-1;
    public static int SlotMaterial_f_Level=-1;
    public static int SlotMaterial_f_Scale=-1;
    /// <summary>
    /// The tree and terrain-related slots from here to the end of the block follow the same rule as
    /// all the others: static, mutable, and -1 until written.
    /// </summary>
    public static int SlotMaterial_c_HueVariation=-1;
    public static int SlotMaterial_t_DetailTex=-1;
    public static int SlotMaterial_f_WindQuality=-1;
    public static int SlotMaterial_f_BaseLight=-1;
    public static int SlotMaterial_f_AO=-1;
    public static int SlotMaterial_v_TreeInstanceColor=-1;
    public static int SlotMaterial_v_TreeInstanceScale=-1;
    public static int SlotMaterial_f_SquashAmount=-1;
    /// <summary>
    /// SlotMaterial_f_Occlusion is separate from SlotMaterial_f_OcclusionStrength and
    /// SlotMaterial_t_OcclusionMap above.
    /// </summary>
    public static int SlotMaterial_f_Occlusion=-1;
    public static int SlotMaterial_f_HalfOverCutoff=-1;
    public static int SlotMaterial_t_GlossMap=-1;
    public static int SlotMaterial_t_BumpSpecMap=-1;
    public static int SlotMaterial_t_TranslucencyMap=-1;
    public static int SlotMaterial_t_ShadowOffset=-1;
    public static int SlotMaterial_c_TranslucencyColor=-1;
    public static int SlotMaterial_f_TranslucencyViewDependency=-1;
    public static int SlotMaterial_f_ShadowStrength=-1;
    public static int SlotMaterial_f_ShadowOffsetScale=-1;
    public static int SlotMaterial_c_WavingTint=-1;
    public static int SlotMaterial_v_WaveAndDistance=-1;
    public static int SlotMaterial_t_Control=-1;
    /// <summary>
    /// The Splat slots are declared in descending order, 3 down to 0, and the Normal slots that
    /// follow do the same. Their declaration order does not affect their values, because each is
    /// initialized to -1 separately.
    /// </summary>
    public static int SlotMaterial_t_Splat3=-1;
    public static int SlotMaterial_t_Splat2=-1;
    public static int SlotMaterial_t_Splat1=-1;
    public static int SlotMaterial_t_Splat0=-1;
    public static int SlotMaterial_t_Normal3=-1;
    public static int SlotMaterial_t_Normal2=-1;
    public static int SlotMaterial_t_Normal1=-1;
    public static int SlotMaterial_t_Normal0=-1;
    /// <summary>
    /// Unlike the Splat and Normal runs above, the Metallic and Smoothness runs are declared in
    /// ascending order, 0 to 3. Keep the exact numeric suffix in mind when picking a field.
    /// </summary>
    public static int SlotMaterial_f_Metallic0=-1;
    public static int SlotMaterial_f_Metallic1=-1;
    public static int SlotMaterial_f_Metallic2=-1;
    public static int SlotMaterial_f_Metallic3=-1;
    public static int SlotMaterial_f_Smoothness0=-1;
    public static int SlotMaterial_f_Smoothness1=-1;
    public static int SlotMaterial_f_Smoothness2=-1;
    public static int SlotMaterial_f_Smoothness3=-1;
    public static int SlotMaterial_t_MetallicTex=-1;
    public static int SlotMaterial_c_Specular=-1;
    public static int SlotMaterial_t_MainBump=-1;
    public static int SlotMaterial_t_DetailBump=-1;
    /// <summary>
    /// SlotMaterial_f_Strength is separate from SlotMaterial_f_DistortStrength,
    /// SlotMaterial_f_RemapStrength and SlotMaterial_f_OcclusionStrength. A search for "Strength"
    /// finds all four.
    /// </summary>
    public static int SlotMaterial_f_Strength=-1;
    /// <summary>
    /// Last of the 241 SlotMaterial_ fields. The ShaderSlotMaterial_ block that follows repeats
    /// exactly this list of suffixes, from f_BumpAmt to f_Focus.
    /// </summary>
    public static int SlotMaterial_f_Focus=-1;

    /// <summary>
    /// Opens the ShaderSlotMaterial_ block. It has one field for each SlotMaterial_ field, 241 in
    /// total, with the same suffix in the same order, so ShaderSlotMaterial_f_BumpAmt matches
    /// SlotMaterial_f_BumpAmt by name. The two blocks are independent storage. Every field here
    /// also starts at -1, and assigning a SlotMaterial_ field leaves its ShaderSlotMaterial_ twin
    /// unchanged. When a suffix is added or removed, changing both blocks keeps the one-to-one
    /// match by name.
    /// </summary>
    public static int ShaderSlotMaterial_f_BumpAmt=-1;
    /// <summary>
    /// Like its SlotMaterial_ twin, this is distinct from ShaderSlotMaterial_t_MainTexBlurred
    /// further down.
    /// </summary>
    public static int ShaderSlotMaterial_t_MainTex=-1;
    public static int ShaderSlotMaterial_t_BumpMap=-1;
    public static int ShaderSlotMaterial_t_GrainTex=-1;
    public static int ShaderSlotMaterial_t_ScratchTex=-1;
    /// <summary>
    /// ShaderSlotMaterial_c_Color is separate from ShaderSlotMaterial_c_TintColor,
    /// ShaderSlotMaterial_c_Tint and the other color-named slots in this block.
    /// </summary>
    public static int ShaderSlotMaterial_c_Color=-1;
    public static int ShaderSlotMaterial_t_ToonShade=-1;
    public static int ShaderSlotMaterial_t_TapMedium=-1;
    public static int ShaderSlotMaterial_t_TapLow=-1;
    public static int ShaderSlotMaterial_t_TapHigh=-1;
    public static int ShaderSlotMaterial_f_DiffusePower=-1;
    /// <summary>
    /// The stencil slots repeat the five from the SlotMaterial_ block. Each pair of twins holds two
    /// independent values.
    /// </summary>
    public static int ShaderSlotMaterial_f_StencilComp=-1;
    public static int ShaderSlotMaterial_f_Stencil=-1;
    public static int ShaderSlotMaterial_f_StencilOp=-1;
    public static int ShaderSlotMaterial_f_StencilWriteMask=-1;
    public static int ShaderSlotMaterial_f_StencilReadMask=-1;
    public static int ShaderSlotMaterial_f_ColorMask=-1;
    public static int ShaderSlotMaterial_t_EdgeTex=-1;
    public static int ShaderSlotMaterial_t_ColorBuffer=-1;
    public static int ShaderSlotMaterial_t_Skybox=-1;
    public static int ShaderSlotMaterial_t_RgbTex=-1;
    public static int ShaderSlotMaterial_t_ZCurve=-1;
    public static int ShaderSlotMaterial_t_RgbDepthTex=-1;
    public static int ShaderSlotMaterial_t_FaceTex=-1;
    public static int ShaderSlotMaterial_f_FaceUVSpeedX=-1;
    public static int ShaderSlotMaterial_f_FaceUVSpeedY=-1;
    /// <summary>
    /// Separate from ShaderSlotMaterial_c_ReflectFaceColor. The names differ only by Reflect.
    /// </summary>
    public static int ShaderSlotMaterial_c_FaceColor=-1;
    public static int ShaderSlotMaterial_f_FaceDilate=-1;
    public static int ShaderSlotMaterial_c_OutlineColor=-1;
    public static int ShaderSlotMaterial_t_OutlineTex=-1;
    public static int ShaderSlotMaterial_f_OutlineUVSpeedX=-1;
    public static int ShaderSlotMaterial_f_OutlineUVSpeedY=-1;
    public static int ShaderSlotMaterial_f_OutlineWidth=-1;
    public static int ShaderSlotMaterial_f_OutlineSoftness=-1;
    public static int ShaderSlotMaterial_f_Bevel=-1;
    public static int ShaderSlotMaterial_f_BevelOffset=-1;
    public static int ShaderSlotMaterial_f_BevelWidth=-1;
    public static int ShaderSlotMaterial_f_BevelClamp=-1;
    public static int ShaderSlotMaterial_f_BevelRoundness=-1;
    public static int ShaderSlotMaterial_f_BumpOutline=-1;
    public static int ShaderSlotMaterial_f_BumpFace=-1;
    public static int ShaderSlotMaterial_c_ReflectFaceColor=-1;
    public static int ShaderSlotMaterial_c_ReflectOutlineColor=-1;
    public static int ShaderSlotMaterial_t_Cube=-1;
    public static int ShaderSlotMaterial_v_EnvMatrixRotation=-1;
    /// <summary>
    /// ShaderSlotMaterial_c_SpecColor, ShaderSlotMaterial_c_SpecularColor and
    /// ShaderSlotMaterial_c_Specular are three distinct fields, just as in the SlotMaterial_ block.
    /// </summary>
    public static int ShaderSlotMaterial_c_SpecColor=-1;
    public static int ShaderSlotMaterial_f_FaceShininess=-1;
    public static int ShaderSlotMaterial_f_OutlineShininess=-1;
    public static int ShaderSlotMaterial_c_GlowColor=-1;
    public static int ShaderSlotMaterial_f_GlowOffset=-1;
    public static int ShaderSlotMaterial_f_GlowInner=-1;
    public static int ShaderSlotMaterial_f_GlowOuter=-1;
    public static int ShaderSlotMaterial_f_GlowPower=-1;
    public static int ShaderSlotMaterial_f_WeightNormal=-1;
    public static int ShaderSlotMaterial_f_WeightBold=-1;
    public static int ShaderSlotMaterial_f_ShaderFlags=-1;
    public static int ShaderSlotMaterial_f_ScaleRatioA=-1;
    public static int ShaderSlotMaterial_f_ScaleRatioB=-1;
    public static int ShaderSlotMaterial_f_ScaleRatioC=-1;
    public static int ShaderSlotMaterial_f_TextureWidth=-1;
    public static int ShaderSlotMaterial_f_TextureHeight=-1;
    public static int ShaderSlotMaterial_f_GradientScale=-1;
    public static int ShaderSlotMaterial_f_ScaleX=-1;
    public static int ShaderSlotMaterial_f_ScaleY=-1;
    public static int ShaderSlotMaterial_f_PerspectiveFilter=-1;
    public static int ShaderSlotMaterial_f_VertexOffsetX=-1;
    public static int ShaderSlotMaterial_f_VertexOffsetY=-1;
    public static int ShaderSlotMaterial_t_BlurTex=-1;
    public static int ShaderSlotMaterial_f_LightAngle=-1;
    public static int ShaderSlotMaterial_c_SpecularColor=-1;
    public static int ShaderSlotMaterial_f_SpecularPower=-1;
    public static int ShaderSlotMaterial_f_Reflectivity=-1;
    public static int ShaderSlotMaterial_f_Diffuse=-1;
    public static int ShaderSlotMaterial_f_Ambient=-1;
    public static int ShaderSlotMaterial_c_UnderlayColor=-1;
    public static int ShaderSlotMaterial_f_UnderlayOffsetX=-1;
    public static int ShaderSlotMaterial_f_UnderlayOffsetY=-1;
    public static int ShaderSlotMaterial_f_UnderlayDilate=-1;
    public static int ShaderSlotMaterial_f_UnderlaySoftness=-1;
    public static int ShaderSlotMaterial_v_MaskCoord=-1;
    public static int ShaderSlotMaterial_v_ClipRect=-1;
    public static int ShaderSlotMaterial_f_MaskSoftnessX=-1;
    public static int ShaderSlotMaterial_f_MaskSoftnessY=-1;
    public static int ShaderSlotMaterial_t_FgOverlap=-1;
    public static int ShaderSlotMaterial_t_LowRez=-1;
    /// <summary>
    /// Separate from the Face and Outline Shininess slots above, and from the
    /// SlotMaterial_f_Shininess twin.
    /// </summary>
    public static int ShaderSlotMaterial_f_Shininess=-1;
    public static int ShaderSlotMaterial_f_EdgeLength=-1;
    public static int ShaderSlotMaterial_f_Smoothness=-1;
    public static int ShaderSlotMaterial_f_AccumOrig=-1;
    public static int ShaderSlotMaterial_t_Bloom=-1;
    /// <summary>
    /// The spelling matches SlotMaterial_fPixelSnap, with no underscore after f. Keep the two names
    /// aligned if either is changed.
    /// </summary>
    public static int ShaderSlotMaterial_fPixelSnap=-1;
    public static int ShaderSlotMaterial_t_BlurredColor=-1;
    public static int ShaderSlotMaterial_t_FgCocMask=-1;
    public static int ShaderSlotMaterial_t_DistortTex=-1;
    public static int ShaderSlotMaterial_f_DistortStrength=-1;
    public static int ShaderSlotMaterial_t_MainTexBlurred=-1;
    public static int ShaderSlotMaterial_t_AdaptTex=-1;
    public static int ShaderSlotMaterial_c_AuraColor=-1;
    public static int ShaderSlotMaterial_v_ReferencePoint=-1;
    public static int ShaderSlotMaterial_f_DistortAmplitude=-1;
    public static int ShaderSlotMaterial_f_DistortFrequency=-1;
    public static int ShaderSlotMaterial_f_AmplitudeDistance=-1;
    public static int ShaderSlotMaterial_v_FXTime=-1;
    public static int ShaderSlotMaterial_f_Outline=-1;
    public static int ShaderSlotMaterial_t_TapLowBackground=-1;
    public static int ShaderSlotMaterial_t_TapLowForeground=-1;
    public static int ShaderSlotMaterial_f_Angle=-1;
    public static int ShaderSlotMaterial_t_RandomTexture=-1;
    public static int ShaderSlotMaterial_t_SSAO=-1;
    public static int ShaderSlotMaterial_f_UseUIAlphaClip=-1;
    public static int ShaderSlotMaterial_t_HrDepthTex=-1;
    public static int ShaderSlotMaterial_t_LrDepthTex=-1;
    /// <summary>
    /// ShaderSlotMaterial_t_MaskTex and ShaderSlotMaterial_t_Mask are different fields. Their names
    /// differ only by the Tex suffix.
    /// </summary>
    public static int ShaderSlotMaterial_t_MaskTex=-1;
    public static int ShaderSlotMaterial_t_Ramp=-1;
    public static int ShaderSlotMaterial_t_Source=-1;
    public static int ShaderSlotMaterial_t_NoiseTex=-1;
    public static int ShaderSlotMaterial_t_VelTex=-1;
    public static int ShaderSlotMaterial_t_NeighbourMaxTex=-1;
    public static int ShaderSlotMaterial_t_RemapTex=-1;
    public static int ShaderSlotMaterial_f_RemapStrength=-1;
    public static int ShaderSlotMaterial_t_RemapStrengthMask=-1;
    public static int ShaderSlotMaterial_c_RemapColorModulation=-1;
    public static int ShaderSlotMaterial_t_ShadowTex=-1;
    public static int ShaderSlotMaterial_t_FalloffTex=-1;
    public static int ShaderSlotMaterial_t_NonBlurredTex=-1;
    public static int ShaderSlotMaterial_t_EffectTex=-1;
    public static int ShaderSlotMaterial_f_TimeDisplacement=-1;
    public static int ShaderSlotMaterial_t_RampTex=-1;
    public static int ShaderSlotMaterial_t_CurTex=-1;
    public static int ShaderSlotMaterial_t_Mask=-1;
    public static int ShaderSlotMaterial_t_VignetteTex=-1;
    public static int ShaderSlotMaterial_t_SmallTex=-1;
    public static int ShaderSlotMaterial_t_Curve=-1;
    public static int ShaderSlotMaterial_c_RemapColor=-1;
    public static int ShaderSlotMaterial_t_Overlay=-1;
    /// <summary>
    /// Like their SlotMaterial_ twins, ShaderSlotMaterial_fSaturation and ShaderSlotMaterial_fValue
    /// have no underscore after f.
    /// </summary>
    public static int ShaderSlotMaterial_fSaturation=-1;
    /// <summary>
    /// Different identifier from ShaderSlotMaterial_f_value below, because of case and the
    /// underscore. The two cannot be merged under one name without a duplicate-member compile
    /// error.
    /// </summary>
    public static int ShaderSlotMaterial_fValue=-1;
    public static int ShaderSlotMaterial_f_Parallax=-1;
    public static int ShaderSlotMaterial_t_ParallaxMap=-1;
    public static int ShaderSlotMaterial_f_EdgeThresholdMin=-1;
    public static int ShaderSlotMaterial_f_EdgeThreshold=-1;
    public static int ShaderSlotMaterial_f_EdgeSharpness=-1;
    /// <summary>
    /// Distinct from ShaderSlotMaterial_f_HalfOverCutoff, matching the split in the SlotMaterial_
    /// block.
    /// </summary>
    public static int ShaderSlotMaterial_f_Cutoff=-1;
    public static int ShaderSlotMaterial_f_SrcBlend=-1;
    public static int ShaderSlotMaterial_f_DstBlend=-1;
    public static int ShaderSlotMaterial_f_ZWrite=-1;
    public static int ShaderSlotMaterial_f_ZTest=-1;
    public static int ShaderSlotMaterial_f_Cull=-1;
    public static int ShaderSlotMaterial_f_ZBias=-1;
    public static int ShaderSlotMaterial_t_ShadowMapTexture=-1;
    /// <summary>
    /// ShaderSlotMaterial_c_Emission and ShaderSlotMaterial_f_Emission are separate fields with
    /// independent -1 starting values.
    /// </summary>
    public static int ShaderSlotMaterial_c_Emission=-1;
    public static int ShaderSlotMaterial_f_Emission=-1;
    public static int ShaderSlotMaterial_t_DecalTex=-1;
    public static int ShaderSlotMaterial_t_Illum=-1;
    public static int ShaderSlotMaterial_t_LightTexture0=-1;
    public static int ShaderSlotMaterial_t_LightTextureB0=-1;
    public static int ShaderSlotMaterial_t_LightMap=-1;
    public static int ShaderSlotMaterial_t_Detail=-1;
    public static int ShaderSlotMaterial_c_TintColor=-1;
    public static int ShaderSlotMaterial_f_InvFade=-1;
    public static int ShaderSlotMaterial_c_EmisColor=-1;
    public static int ShaderSlotMaterial_c_ReflectColor=-1;
    public static int ShaderSlotMaterial_c_Tint=-1;
    public static int ShaderSlotMaterial_f_Exposure=-1;
    public static int ShaderSlotMaterial_f_Rotation=-1;
    /// <summary>
    /// Separate from ShaderSlotMaterial_t_TexA and ShaderSlotMaterial_t_TexB further down.
    /// </summary>
    public static int ShaderSlotMaterial_t_Tex=-1;
    public static int ShaderSlotMaterial_f_SunDisk=-1;
    public static int ShaderSlotMaterial_f_SunSize=-1;
    public static int ShaderSlotMaterial_f_AtmosphereThickness=-1;
    public static int ShaderSlotMaterial_c_SkyTint=-1;
    public static int ShaderSlotMaterial_c_GroundColor=-1;
    /// <summary>
    /// The six skybox face slots appear in the same order as in the SlotMaterial_ block: Front,
    /// Back, Left, Right, Up, Down.
    /// </summary>
    public static int ShaderSlotMaterial_t_FrontTex=-1;
    public static int ShaderSlotMaterial_t_BackTex=-1;
    public static int ShaderSlotMaterial_t_LeftTex=-1;
    public static int ShaderSlotMaterial_t_RightTex=-1;
    public static int ShaderSlotMaterial_t_UpTex=-1;
    public static int ShaderSlotMaterial_t_DownTex=-1;
    public static int ShaderSlotMaterial_f_Glossiness=-1;
    public static int ShaderSlotMaterial_f_Metallic=-1;
    public static int ShaderSlotMaterial_t_MetallicGlossMap=-1;
    public static int ShaderSlotMaterial_f_BumpScale=-1;
    public static int ShaderSlotMaterial_f_OcclusionStrength=-1;
    public static int ShaderSlotMaterial_t_OcclusionMap=-1;
    public static int ShaderSlotMaterial_c_EmissionColor=-1;
    public static int ShaderSlotMaterial_t_EmissionMap=-1;
    public static int ShaderSlotMaterial_t_DetailMask=-1;
    public static int ShaderSlotMaterial_t_DetailAlbedoMap=-1;
    public static int ShaderSlotMaterial_f_DetailNormalMapScale=-1;
    public static int ShaderSlotMaterial_t_DetailNormalMap=-1;
    public static int ShaderSlotMaterial_f_UVSec=-1;
    public static int ShaderSlotMaterial_f_Mode=-1;
    public static int ShaderSlotMaterial_t_SpecGlossMap=-1;
    public static int ShaderSlotMaterial_t_TexA=-1;
    public static int ShaderSlotMaterial_t_TexB=-1;
    /// <summary>
    /// Lowercase "value", which is distinct from ShaderSlotMaterial_fValue above.
    /// </summary>
    public static int ShaderSlotMaterial_f_value=-1;
    public static int ShaderSlotMaterial_f_Texel=-1;
    public static int ShaderSlotMaterial_f_Level=-1;
    public static int ShaderSlotMaterial_f_Scale=-1;
    public static int ShaderSlotMaterial_c_HueVariation=-1;
    public static int ShaderSlotMaterial_t_DetailTex=-1;
    public static int ShaderSlotMaterial_f_WindQuality=-1;
    public static int ShaderSlotMaterial_f_BaseLight=-1;
    public static int ShaderSlotMaterial_f_AO=-1;
    public static int ShaderSlotMaterial_v_TreeInstanceColor=-1;
    public static int ShaderSlotMaterial_v_TreeInstanceScale=-1;
    public static int ShaderSlotMaterial_f_SquashAmount=-1;
    public static int ShaderSlotMaterial_f_Occlusion=-1;
    public static int ShaderSlotMaterial_f_HalfOverCutoff=-1;
    public static int ShaderSlotMaterial_t_GlossMap=-1;
    public static int ShaderSlotMaterial_t_BumpSpecMap=-1;
    public static int ShaderSlotMaterial_t_TranslucencyMap=-1;
    public static int ShaderSlotMaterial_t_ShadowOffset=-1;
    public static int ShaderSlotMaterial_c_TranslucencyColor=-1;
    public static int ShaderSlotMaterial_f_TranslucencyViewDependency=-1;
    public static int ShaderSlotMaterial_f_ShadowStrength=-1;
    public static int ShaderSlotMaterial_f_ShadowOffsetScale=-1;
    public static int ShaderSlotMaterial_c_WavingTint=-1;
    public static int ShaderSlotMaterial_v_WaveAndDistance=-1;
    public static int ShaderSlotMaterial_t_Control=-1;
    /// <summary>
    /// As in the SlotMaterial_ block, the Splat and Normal slots are declared from 3 down to 0, and
    /// the Metallic and Smoothness slots from 0 up to 3.
    /// </summary>
    public static int ShaderSlotMaterial_t_Splat3=-1;
    public static int ShaderSlotMaterial_t_Splat2=-1;
    public static int ShaderSlotMaterial_t_Splat1=-1;
    public static int ShaderSlotMaterial_t_Splat0=-1;
    public static int ShaderSlotMaterial_t_Normal3=-1;
    public static int ShaderSlotMaterial_t_Normal2=-1;
    public static int ShaderSlotMaterial_t_Normal1=-1;
    public static int ShaderSlotMaterial_t_Normal0=-1;
    public static int ShaderSlotMaterial_f_Metallic0=-1;
    public static int ShaderSlotMaterial_f_Metallic1=-1;
    public static int ShaderSlotMaterial_f_Metallic2=-1;
    public static int ShaderSlotMaterial_f_Metallic3=-1;
    public static int ShaderSlotMaterial_f_Smoothness0=-1;
    public static int ShaderSlotMaterial_f_Smoothness1=-1;
    public static int ShaderSlotMaterial_f_Smoothness2=-1;
    public static int ShaderSlotMaterial_f_Smoothness3=-1;
    public static int ShaderSlotMaterial_t_MetallicTex=-1;
    public static int ShaderSlotMaterial_c_Specular=-1;
    public static int ShaderSlotMaterial_t_MainBump=-1;
    public static int ShaderSlotMaterial_t_DetailBump=-1;
    /// <summary>
    /// Separate from the other Strength-named slots in this block, mirroring
    /// SlotMaterial_f_Strength.
    /// </summary>
    public static int ShaderSlotMaterial_f_Strength=-1;
    /// <summary>
    /// Last of the 241 ShaderSlotMaterial_ fields, the twin of SlotMaterial_f_Focus. Like every
    /// slot field in this file, it is -1 until some code assigns it.
    /// </summary>
    public static int ShaderSlotMaterial_f_Focus=-1;
}
