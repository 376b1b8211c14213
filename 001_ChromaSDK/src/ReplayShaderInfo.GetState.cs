/*
 * Reads the current values of a material's shader properties and records each one with a timestamp
 * in a replay object, choosing which properties to read from a numeric shader id.
 * GetState_Material is one static switch. Each case reads a fixed list of textures, floats, colors
 * and vectors through Unity's Material getters. It passes each value, with the same time, to Add
 * on the matching entry of objData.refs, floats, colors or vec4s. The Slot constants pick the
 * entry and the ShaderSlot constants pick the material property; both are shared across cases, so
 * one entry can collect values from many shader ids. Ids without a case, and the ten cases whose
 * bodies are empty, read and record nothing.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;

public partial class ReplayShaderInfo
{
    /// <summary>
    /// Captures one sample of the material's state at the given time for the shader identified by
    /// shaderID, and returns nothing. Every Add in the method receives the same time argument
    /// unchanged, so one call yields a set of values that all share one timestamp. Whenever the id
    /// reaches a case with reads, material and objData must be non-null. Each slot entry used must
    /// already exist in its collection, because Add is called on whatever the indexer returns.
    /// Reads run top to bottom within a case, so if a getter or Add throws partway through, the
    /// values already added stay in objData and the rest are missing.
    /// </summary>
    public static void GetState_Material(float time, int shaderID, Material material, ReplayableObject objData)
    {
        // Ids 0 through 235 each have their own case, and there is no default. An id outside that
        // range, including any negative value, leaves the switch without touching material or
        // objData, so a null material causes no error for such ids. Cases that read the same
        // properties are still separate bodies, and editing one changes no other.
        switch (shaderID)
        {
            // Three reads: BumpAmt as a float, then MainTex and BumpMap as textures. Called with
            // time 1.5, this makes three Add calls, and each receives 1.5 together with its value.
            case 0: // "FX/Bump Distort"
                {
                    // The index (a Slot constant) selects which track in objData receives the
                    // value, and the matching ShaderSlot constant is the key handed to the
                    // Material getter. The two must name the same property in every line, or a
                    // value lands in another property's track.
                    objData.floats[SlotMaterial_f_BumpAmt].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpAmt));
                    // GetTexture returns the Texture object itself, so what goes to Add is a
                    // reference to that texture, not a copy of its pixels. A texture swap on the
                    // material shows up as a different reference at a later sample time.
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
                }
                break;
            // Only the main texture is recorded. MainTex is the slot written by most cases, so
            // samples from this id and from any other id that reads MainTex go into the same refs
            // entry when they share one objData.
            case 1: // "FX/FadeInOut"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Three texture references: MainTex, GrainTex and ScratchTex. Case 42 reads these same
            // three in the same order, but it is its own code block.
            case 2: // "Projector/Lightning"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_GrainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_GrainTex));
                    objData.refs[SlotMaterial_t_ScratchTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_ScratchTex));
                }
                break;
            // Two textures and one color, in the order MainTex, Color, ToonShade. Case 35 begins
            // with the same three reads and adds OutlineColor and the Outline float.
            case 3: // "MELNEDOR/StandardToon"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    // Color is a struct, so GetColor hands Add a copy of the tint as it is at this
                    // moment. Later changes to the material do not alter the recorded sample.
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.refs[SlotMaterial_t_ToonShade].Add(time, material.GetTexture(ShaderSlotMaterial_t_ToonShade));
                }
                break;
            // Four texture references (MainTex, TapMedium, TapLow, TapHigh) and nothing else. No
            // Add reaches floats, colors or vec4s for this id.
            case 4: // "MELNEDOR/ToonMulti_NoFog"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_TapMedium].Add(time, material.GetTexture(ShaderSlotMaterial_t_TapMedium));
                    objData.refs[SlotMaterial_t_TapLow].Add(time, material.GetTexture(ShaderSlotMaterial_t_TapLow));
                    objData.refs[SlotMaterial_t_TapHigh].Add(time, material.GetTexture(ShaderSlotMaterial_t_TapHigh));
                }
                break;
            // Nine reads: MainTex, the Color tint, DiffusePower, and then the six-float group
            // StencilComp, Stencil, StencilOp, StencilWriteMask, StencilReadMask, ColorMask. That
            // group appears in the same order in cases 13, 43, 44, 46, 77 and 221 to 231.
            case 5: // "NGUI/Unlit NoClip"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.floats[SlotMaterial_f_DiffusePower].Add(time, material.GetFloat(ShaderSlotMaterial_f_DiffusePower));
                    objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
                    objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
                    // No texture is read here; the single sample is the Color tint, which goes to
                    // the colors collection. GetColor is an instance call on material, so a null
                    // material throws for this id.
                    objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
                    objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
                    objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
                    objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
                }
                break;
            // Two texture references, MainTex and EdgeTex. No other case in the switch writes the
            // EdgeTex slot.
            case 6: // "FX/Alpha"
                {
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
            // Three textures: MainTex, ColorBuffer and Skybox. Cases 86 and 94 also write
            // ColorBuffer, and case 85 writes Skybox, so those ids feed the same two refs entries.
            case 7: // "Muzzles/Muzzle Add Fast"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_EdgeTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_EdgeTex));
                }
                break;
            case 8: // "MELNEDOR/Playhouse_new_SkyReflection" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_ColorBuffer].Add(time, material.GetTexture(ShaderSlotMaterial_t_ColorBuffer));
                    objData.refs[SlotMaterial_t_Skybox].Add(time, material.GetTexture(ShaderSlotMaterial_t_Skybox));                    
                }
                break;
            case 9: // "MELNEDOR/ColorGrading" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_RgbTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RgbTex));
                    objData.refs[SlotMaterial_t_ZCurve].Add(time, material.GetTexture(ShaderSlotMaterial_t_ZCurve));
                    objData.refs[SlotMaterial_t_RgbDepthTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RgbDepthTex));
                }
                break;
            // 46 reads in total: 5 textures (MainTex, BumpMap, FaceTex, OutlineTex, Cube), 34
            // floats, 6 colors and one vector, EnvMatrixRotation. This case reads SpecColor,
            // FaceShininess and OutlineShininess, which cases 13, 34 and 77 do not. It reads none
            // of the stencil, LightAngle, specular, underlay or mask values that those cases
            // include. A call with time 4 makes 46 Add calls, and each one receives 4.
            case 10: // "FX/Grain" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            case 11: // "TextMeshPro/Distance Field"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
                    objData.refs[SlotMaterial_t_FaceTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FaceTex));
                    // FaceUVSpeedX and FaceUVSpeedY are read as plain floats into separate tracks.
                    // Any speed-driven movement at playback depends on these raw values, not on an
                    // offset computed here.
                    objData.floats[SlotMaterial_f_FaceUVSpeedX].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceUVSpeedX));
                    objData.floats[SlotMaterial_f_FaceUVSpeedY].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceUVSpeedY));
                    objData.colors[SlotMaterial_c_FaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_FaceColor));
                    objData.floats[SlotMaterial_f_FaceDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceDilate));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.refs[SlotMaterial_t_OutlineTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_OutlineTex));
                    objData.floats[SlotMaterial_f_OutlineUVSpeedX].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineUVSpeedX));
                    objData.floats[SlotMaterial_f_OutlineUVSpeedY].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineUVSpeedY));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_f_OutlineSoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineSoftness));
                    // The five Bevel floats are read as a block (Bevel, BevelOffset, BevelWidth,
                    // BevelClamp, BevelRoundness). Cases 13, 34 and 77 read the same five in the
                    // same order.
                    objData.floats[SlotMaterial_f_Bevel].Add(time, material.GetFloat(ShaderSlotMaterial_f_Bevel));
                    objData.floats[SlotMaterial_f_BevelOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelOffset));
                    objData.floats[SlotMaterial_f_BevelWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelWidth));
                    objData.floats[SlotMaterial_f_BevelClamp].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelClamp));
                    objData.floats[SlotMaterial_f_BevelRoundness].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelRoundness));
                    objData.floats[SlotMaterial_f_BumpOutline].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpOutline));
                    objData.floats[SlotMaterial_f_BumpFace].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpFace));
                    objData.colors[SlotMaterial_c_ReflectFaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectFaceColor));
                    objData.colors[SlotMaterial_c_ReflectOutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectOutlineColor));
                    objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
                    // GetVector returns a Vector4 struct, so the rotation passed to Add is a copy
                    // of its four components at this call.
                    objData.vec4s[SlotMaterial_v_EnvMatrixRotation].Add(time, material.GetVector(ShaderSlotMaterial_v_EnvMatrixRotation));
                    objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
                    objData.floats[SlotMaterial_f_FaceShininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceShininess));
                    objData.floats[SlotMaterial_f_OutlineShininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineShininess));
                    // The glow group is one color followed by four floats: GlowOffset, GlowInner,
                    // GlowOuter, GlowPower. Cases 13, 32, 34 and 77 read the same five in this
                    // order.
                    objData.colors[SlotMaterial_c_GlowColor].Add(time, material.GetColor(ShaderSlotMaterial_c_GlowColor));
                    objData.floats[SlotMaterial_f_GlowOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOffset));
                    objData.floats[SlotMaterial_f_GlowInner].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowInner));
                    objData.floats[SlotMaterial_f_GlowOuter].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOuter));
                    objData.floats[SlotMaterial_f_GlowPower].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowPower));
                    objData.floats[SlotMaterial_f_WeightNormal].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightNormal));
                    objData.floats[SlotMaterial_f_WeightBold].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightBold));
                    objData.floats[SlotMaterial_f_ShaderFlags].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShaderFlags));
                    // The three ScaleRatio floats are recorded separately, and the code does not
                    // combine or check them. Whatever the material holds at this moment is what
                    // gets stored.
                    objData.floats[SlotMaterial_f_ScaleRatioA].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioA));
                    objData.floats[SlotMaterial_f_ScaleRatioB].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioB));
                    objData.floats[SlotMaterial_f_ScaleRatioC].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioC));
                    objData.floats[SlotMaterial_f_TextureWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureWidth));
                    objData.floats[SlotMaterial_f_TextureHeight].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureHeight));
                    objData.floats[SlotMaterial_f_GradientScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_GradientScale));
                    objData.floats[SlotMaterial_f_ScaleX].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleX));
                    objData.floats[SlotMaterial_f_ScaleY].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleY));
                    objData.floats[SlotMaterial_f_PerspectiveFilter].Add(time, material.GetFloat(ShaderSlotMaterial_f_PerspectiveFilter));
                    objData.floats[SlotMaterial_f_VertexOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetX));
                    objData.floats[SlotMaterial_f_VertexOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetY));
                }
                break;
            // Two texture references: MainTex and BlurTex. The BlurTex slot is written by no other
            // case.
            case 12: // "CloudGlass/BackBlur" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BlurTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_BlurTex));
                }
                break;
            // Together with case 77, this is the longest list: 64 reads in identical order. It
            // covers 5 textures, 49 floats, 7 colors and 3 vectors (EnvMatrixRotation, MaskCoord,
            // ClipRect). Compared with case 11, it adds the six stencil and ColorMask floats, the
            // lighting run, the underlay group and the mask group, and drops SpecColor,
            // FaceShininess and OutlineShininess. Case 34 is this same list without the five
            // stencil floats that come before ColorMask.
            case 13: // "TextMeshPro/Bitmap"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
                    // The stencil group is read with GetFloat, so the comparison, operation and
                    // mask settings reach their tracks as float values, not as integers or enums.
                    objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
                    objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
                    objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
                    objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
                    objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
                    objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
                    objData.refs[SlotMaterial_t_FaceTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FaceTex));
                    objData.floats[SlotMaterial_f_FaceUVSpeedX].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceUVSpeedX));
                    objData.floats[SlotMaterial_f_FaceUVSpeedY].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceUVSpeedY));
                    objData.colors[SlotMaterial_c_FaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_FaceColor));
                    objData.floats[SlotMaterial_f_FaceDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceDilate));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.refs[SlotMaterial_t_OutlineTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_OutlineTex));
                    objData.floats[SlotMaterial_f_OutlineUVSpeedX].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineUVSpeedX));
                    objData.floats[SlotMaterial_f_OutlineUVSpeedY].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineUVSpeedY));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_f_OutlineSoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineSoftness));
                    objData.floats[SlotMaterial_f_Bevel].Add(time, material.GetFloat(ShaderSlotMaterial_f_Bevel));
                    objData.floats[SlotMaterial_f_BevelOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelOffset));
                    objData.floats[SlotMaterial_f_BevelWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelWidth));
                    objData.floats[SlotMaterial_f_BevelClamp].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelClamp));
                    objData.floats[SlotMaterial_f_BevelRoundness].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelRoundness));
                    objData.floats[SlotMaterial_f_BumpOutline].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpOutline));
                    objData.floats[SlotMaterial_f_BumpFace].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpFace));
                    objData.colors[SlotMaterial_c_ReflectFaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectFaceColor));
                    objData.colors[SlotMaterial_c_ReflectOutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectOutlineColor));
                    objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
                    objData.vec4s[SlotMaterial_v_EnvMatrixRotation].Add(time, material.GetVector(ShaderSlotMaterial_v_EnvMatrixRotation));
                    objData.colors[SlotMaterial_c_GlowColor].Add(time, material.GetColor(ShaderSlotMaterial_c_GlowColor));
                    objData.floats[SlotMaterial_f_GlowOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOffset));
                    objData.floats[SlotMaterial_f_GlowInner].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowInner));
                    objData.floats[SlotMaterial_f_GlowOuter].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOuter));
                    objData.floats[SlotMaterial_f_GlowPower].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowPower));
                    objData.floats[SlotMaterial_f_WeightNormal].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightNormal));
                    objData.floats[SlotMaterial_f_WeightBold].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightBold));
                    objData.floats[SlotMaterial_f_ShaderFlags].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShaderFlags));
                    objData.floats[SlotMaterial_f_ScaleRatioA].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioA));
                    objData.floats[SlotMaterial_f_ScaleRatioB].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioB));
                    objData.floats[SlotMaterial_f_ScaleRatioC].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioC));
                    objData.floats[SlotMaterial_f_TextureWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureWidth));
                    objData.floats[SlotMaterial_f_TextureHeight].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureHeight));
                    objData.floats[SlotMaterial_f_GradientScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_GradientScale));
                    objData.floats[SlotMaterial_f_ScaleX].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleX));
                    objData.floats[SlotMaterial_f_ScaleY].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleY));
                    objData.floats[SlotMaterial_f_PerspectiveFilter].Add(time, material.GetFloat(ShaderSlotMaterial_f_PerspectiveFilter));
                    objData.floats[SlotMaterial_f_VertexOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetX));
                    objData.floats[SlotMaterial_f_VertexOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetY));
                    // LightAngle starts the lighting run: LightAngle, SpecularColor,
                    // SpecularPower, Reflectivity, Diffuse, Ambient. Cases 13, 34 and 77 read this
                    // run and case 11 does not. SpecularColor is a different slot from SpecColor.
                    objData.floats[SlotMaterial_f_LightAngle].Add(time, material.GetFloat(ShaderSlotMaterial_f_LightAngle));
                    objData.colors[SlotMaterial_c_SpecularColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecularColor));
                    objData.floats[SlotMaterial_f_SpecularPower].Add(time, material.GetFloat(ShaderSlotMaterial_f_SpecularPower));
                    objData.floats[SlotMaterial_f_Reflectivity].Add(time, material.GetFloat(ShaderSlotMaterial_f_Reflectivity));
                    objData.floats[SlotMaterial_f_Diffuse].Add(time, material.GetFloat(ShaderSlotMaterial_f_Diffuse));
                    objData.floats[SlotMaterial_f_Ambient].Add(time, material.GetFloat(ShaderSlotMaterial_f_Ambient));
                    // The underlay group is one color and four floats: OffsetX, OffsetY, Dilate,
                    // Softness. Cases 13, 20, 34, 46 and 77 all read it in this order.
                    objData.colors[SlotMaterial_c_UnderlayColor].Add(time, material.GetColor(ShaderSlotMaterial_c_UnderlayColor));
                    objData.floats[SlotMaterial_f_UnderlayOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetX));
                    objData.floats[SlotMaterial_f_UnderlayOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetY));
                    objData.floats[SlotMaterial_f_UnderlayDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayDilate));
                    objData.floats[SlotMaterial_f_UnderlaySoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlaySoftness));
                    // The mask group is the MaskCoord and ClipRect vectors followed by
                    // MaskSoftnessX and MaskSoftnessY. Case 43 reads ClipRect and the two softness
                    // floats without MaskCoord, and case 44 reads ClipRect alone.
                    objData.vec4s[SlotMaterial_v_MaskCoord].Add(time, material.GetVector(ShaderSlotMaterial_v_MaskCoord));
                    objData.vec4s[SlotMaterial_v_ClipRect].Add(time, material.GetVector(ShaderSlotMaterial_v_ClipRect));
                    objData.floats[SlotMaterial_f_MaskSoftnessX].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessX));
                    objData.floats[SlotMaterial_f_MaskSoftnessY].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessY));
                }
                break;
            // Only MainTex is read, the same single read as cases 1, 10, 15 and many others. Each
            // of those cases is its own body.
            case 14: // "FX/Fire" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // A single texture reference. No color, float or vector is sampled for this id.
            case 15: // "FX/DistortMaskTransparent"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Three textures: MainTex, FgOverlap and LowRez. No other case writes FgOverlap or
            // LowRez.
            case 16: // "Hidden/Twirl" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_FgOverlap].Add(time, material.GetTexture(ShaderSlotMaterial_t_FgOverlap));
                    objData.refs[SlotMaterial_t_LowRez].Add(time, material.GetTexture(ShaderSlotMaterial_t_LowRez));
                }
                break;
            // Seven reads: MainTex, BumpMap, Color, SpecColor, Shininess, EdgeLength, Smoothness.
            // Case 90 starts with the same six in the same order and ends with Parallax and
            // ParallaxMap instead of Smoothness. Only this case writes the Smoothness slot; the
            // numbered Smoothness0 to 3 slots are separate.
            case 17: // "Terrain/Nature/Specular" - not necessary to replay
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
                    objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
                    objData.floats[SlotMaterial_f_EdgeLength].Add(time, material.GetFloat(ShaderSlotMaterial_f_EdgeLength));
                    objData.floats[SlotMaterial_f_Smoothness].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness));
                }
                break;
            // MainTex plus one float, AccumOrig. No other case writes that float slot.
            case 18: // "Hidden/MultipleExposure" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.floats[SlotMaterial_f_AccumOrig].Add(time, material.GetFloat(ShaderSlotMaterial_f_AccumOrig));
                }
                break;
            // MainTex and Bloom. Case 38 reads the same pair, so both ids fill the same two refs
            // entries.
            case 19: // "FX/Bloom"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_Bloom].Add(time, material.GetTexture(ShaderSlotMaterial_t_Bloom));
                }
                break;
                
            // 30 reads: MainTex, 24 floats, 3 colors (FaceColor, OutlineColor, UnderlayColor) and
            // 2 vectors (MaskCoord, ClipRect). From the stencil group only ColorMask is read.
            // There are no bevel, glow, bump, reflection or UV-speed values, so those tracks get
            // nothing from this id.
            case 20: // "GUI/TextMesh Pro/SDF"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    // ColorMask is read alone here, without the five stencil floats that come
                    // before it in cases such as 13 and 46.
                    objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
                    objData.colors[SlotMaterial_c_FaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_FaceColor));
                    objData.floats[SlotMaterial_f_FaceDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceDilate));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_f_OutlineSoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineSoftness));
                    objData.floats[SlotMaterial_f_WeightNormal].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightNormal));
                    objData.floats[SlotMaterial_f_WeightBold].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightBold));
                    objData.floats[SlotMaterial_f_ShaderFlags].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShaderFlags));
                    objData.floats[SlotMaterial_f_ScaleRatioA].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioA));
                    objData.floats[SlotMaterial_f_ScaleRatioB].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioB));
                    objData.floats[SlotMaterial_f_ScaleRatioC].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioC));
                    objData.floats[SlotMaterial_f_TextureWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureWidth));
                    objData.floats[SlotMaterial_f_TextureHeight].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureHeight));
                    objData.floats[SlotMaterial_f_GradientScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_GradientScale));
                    objData.floats[SlotMaterial_f_ScaleX].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleX));
                    objData.floats[SlotMaterial_f_ScaleY].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleY));
                    objData.floats[SlotMaterial_f_PerspectiveFilter].Add(time, material.GetFloat(ShaderSlotMaterial_f_PerspectiveFilter));
                    objData.floats[SlotMaterial_f_VertexOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetX));
                    objData.floats[SlotMaterial_f_VertexOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetY));
                    objData.colors[SlotMaterial_c_UnderlayColor].Add(time, material.GetColor(ShaderSlotMaterial_c_UnderlayColor));
                    objData.floats[SlotMaterial_f_UnderlayOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetX));
                    objData.floats[SlotMaterial_f_UnderlayOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetY));
                    objData.floats[SlotMaterial_f_UnderlayDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayDilate));
                    objData.floats[SlotMaterial_f_UnderlaySoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlaySoftness));
                    objData.vec4s[SlotMaterial_v_MaskCoord].Add(time, material.GetVector(ShaderSlotMaterial_v_MaskCoord));
                    objData.vec4s[SlotMaterial_v_ClipRect].Add(time, material.GetVector(ShaderSlotMaterial_v_ClipRect));
                    objData.floats[SlotMaterial_f_MaskSoftnessX].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessX));
                    objData.floats[SlotMaterial_f_MaskSoftnessY].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessY));
                }
                break;
            // One texture reference, MainTex, and no other property.
            case 21: // "FX/SoftParticleAlphaBlendedColored"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex only. No tint color is sampled for this id.
            case 22: // "NGUI/Unlit Transparent Colored"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Records the main texture alone, as one Add on refs.
            case 23: // "FX/Blood"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Three reads: MainTex, Color and fPixelSnap. Cases 113 and 174 read the same three in
            // the same order. The pixel-snap slot is named SlotMaterial_fPixelSnap, with no
            // underscore after f, unlike most float slots.
            case 24: // "NGUI/2D/Sprite-Colored"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                }
                break;
            // Four reads: MainTex, OutlineColor, OutlineWidth and fPixelSnap. The outline entries
            // are the same ones that cases 11 and 13 fill, because slots are keyed by property and
            // not by shader.
            case 25: // "Sprites/Default-Outlined"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                }
                break;
            // Three textures: MainTex, BlurredColor and FgCocMask. Only this case writes the
            // latter two slots.
            case 26: // "Hidden/Camera-DepthOfField" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BlurredColor].Add(time, material.GetTexture(ShaderSlotMaterial_t_BlurredColor));
                    objData.refs[SlotMaterial_t_FgCocMask].Add(time, material.GetTexture(ShaderSlotMaterial_t_FgCocMask));
                }
                break;
            // Three reads: MainTex and DistortTex as textures, then DistortStrength as a float.
            case 27: // "FX/ExplodeTransparent"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_DistortTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DistortTex));
                    objData.floats[SlotMaterial_f_DistortStrength].Add(time, material.GetFloat(ShaderSlotMaterial_f_DistortStrength));
                }
                break;
            // Two texture references: MainTex and MainTexBlurred. These are separate slots even
            // though their names overlap.
            case 28: // "Hidden/ColorCorrectionLookup" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_MainTexBlurred].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTexBlurred));
                }
                break;
            // Just MainTex. No other property is recorded for this id.
            case 29: // "FX/Corona"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // A single MainTex read into refs.
            case 30: // "FX/Flash"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex and AdaptTex. Only this case writes AdaptTex.
            case 31: // "Hidden/Camera-BrightPassFilter" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_AdaptTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_AdaptTex));
                }
                break;
            // 27 reads: 3 textures (MainTex, FaceTex, OutlineTex), 3 colors (FaceColor,
            // OutlineColor, GlowColor) and 21 floats. No vector is read, so vec4s gets nothing
            // from this id. Compared with case 11 there is no BumpMap, Cube, UV speed, bevel, bump
            // or reflection value.
            case 32: // "TextMeshPro/Mobile/Distance Field"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_FaceTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FaceTex));
                    objData.colors[SlotMaterial_c_FaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_FaceColor));
                    objData.floats[SlotMaterial_f_FaceDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceDilate));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.refs[SlotMaterial_t_OutlineTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_OutlineTex));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_f_OutlineSoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineSoftness));
                    objData.colors[SlotMaterial_c_GlowColor].Add(time, material.GetColor(ShaderSlotMaterial_c_GlowColor));
                    objData.floats[SlotMaterial_f_GlowOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOffset));
                    objData.floats[SlotMaterial_f_GlowInner].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowInner));
                    objData.floats[SlotMaterial_f_GlowOuter].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOuter));
                    objData.floats[SlotMaterial_f_GlowPower].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowPower));
                    objData.floats[SlotMaterial_f_WeightNormal].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightNormal));
                    objData.floats[SlotMaterial_f_WeightBold].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightBold));
                    objData.floats[SlotMaterial_f_ShaderFlags].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShaderFlags));
                    objData.floats[SlotMaterial_f_ScaleRatioA].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioA));
                    objData.floats[SlotMaterial_f_ScaleRatioB].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioB));
                    objData.floats[SlotMaterial_f_ScaleRatioC].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioC));
                    objData.floats[SlotMaterial_f_TextureWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureWidth));
                    objData.floats[SlotMaterial_f_TextureHeight].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureHeight));
                    objData.floats[SlotMaterial_f_GradientScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_GradientScale));
                    objData.floats[SlotMaterial_f_ScaleX].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleX));
                    objData.floats[SlotMaterial_f_ScaleY].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleY));
                    objData.floats[SlotMaterial_f_PerspectiveFilter].Add(time, material.GetFloat(ShaderSlotMaterial_f_PerspectiveFilter));
                    objData.floats[SlotMaterial_f_VertexOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetX));
                    objData.floats[SlotMaterial_f_VertexOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetY));
                }
                break;
            // Nine reads: MainTex, OutlineWidth, fPixelSnap, AuraColor, the ReferencePoint vector,
            // three distortion floats (DistortAmplitude, DistortFrequency, AmplitudeDistance) and
            // the FXTime vector. FXTime is taken from the material as it stands, and it is
            // independent of the time argument.
            case 33: // "NGUI/2D/Unlit Colored Diffusion N Sparkle_NoClip"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                    objData.colors[SlotMaterial_c_AuraColor].Add(time, material.GetColor(ShaderSlotMaterial_c_AuraColor));
                    objData.vec4s[SlotMaterial_v_ReferencePoint].Add(time, material.GetVector(ShaderSlotMaterial_v_ReferencePoint));
                    objData.floats[SlotMaterial_f_DistortAmplitude].Add(time, material.GetFloat(ShaderSlotMaterial_f_DistortAmplitude));
                    objData.floats[SlotMaterial_f_DistortFrequency].Add(time, material.GetFloat(ShaderSlotMaterial_f_DistortFrequency));
                    objData.floats[SlotMaterial_f_AmplitudeDistance].Add(time, material.GetFloat(ShaderSlotMaterial_f_AmplitudeDistance));
                    // This vector comes from the material, not from the time parameter. The track
                    // can therefore hold a value that differs from the sample time it is stored
                    // with.
                    objData.vec4s[SlotMaterial_v_FXTime].Add(time, material.GetVector(ShaderSlotMaterial_v_FXTime));
                }
                break;
            // 59 reads: case 13's list with StencilComp, Stencil, StencilOp, StencilWriteMask and
            // StencilReadMask removed, and ColorMask kept as the third read. That gives 5
            // textures, 44 floats, 7 colors and 3 vectors.
            case 34: // "TextMeshPro/Mobile/Bitmap"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
                    objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
                    objData.refs[SlotMaterial_t_FaceTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FaceTex));
                    objData.floats[SlotMaterial_f_FaceUVSpeedX].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceUVSpeedX));
                    objData.floats[SlotMaterial_f_FaceUVSpeedY].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceUVSpeedY));
                    objData.colors[SlotMaterial_c_FaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_FaceColor));
                    objData.floats[SlotMaterial_f_FaceDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceDilate));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.refs[SlotMaterial_t_OutlineTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_OutlineTex));
                    objData.floats[SlotMaterial_f_OutlineUVSpeedX].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineUVSpeedX));
                    objData.floats[SlotMaterial_f_OutlineUVSpeedY].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineUVSpeedY));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_f_OutlineSoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineSoftness));
                    objData.floats[SlotMaterial_f_Bevel].Add(time, material.GetFloat(ShaderSlotMaterial_f_Bevel));
                    objData.floats[SlotMaterial_f_BevelOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelOffset));
                    objData.floats[SlotMaterial_f_BevelWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelWidth));
                    objData.floats[SlotMaterial_f_BevelClamp].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelClamp));
                    objData.floats[SlotMaterial_f_BevelRoundness].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelRoundness));
                    objData.floats[SlotMaterial_f_BumpOutline].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpOutline));
                    objData.floats[SlotMaterial_f_BumpFace].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpFace));
                    objData.colors[SlotMaterial_c_ReflectFaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectFaceColor));
                    objData.colors[SlotMaterial_c_ReflectOutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectOutlineColor));
                    objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
                    objData.vec4s[SlotMaterial_v_EnvMatrixRotation].Add(time, material.GetVector(ShaderSlotMaterial_v_EnvMatrixRotation));
                    objData.colors[SlotMaterial_c_GlowColor].Add(time, material.GetColor(ShaderSlotMaterial_c_GlowColor));
                    objData.floats[SlotMaterial_f_GlowOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOffset));
                    objData.floats[SlotMaterial_f_GlowInner].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowInner));
                    objData.floats[SlotMaterial_f_GlowOuter].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOuter));
                    objData.floats[SlotMaterial_f_GlowPower].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowPower));
                    objData.floats[SlotMaterial_f_WeightNormal].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightNormal));
                    objData.floats[SlotMaterial_f_WeightBold].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightBold));
                    objData.floats[SlotMaterial_f_ShaderFlags].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShaderFlags));
                    objData.floats[SlotMaterial_f_ScaleRatioA].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioA));
                    objData.floats[SlotMaterial_f_ScaleRatioB].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioB));
                    objData.floats[SlotMaterial_f_ScaleRatioC].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioC));
                    objData.floats[SlotMaterial_f_TextureWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureWidth));
                    objData.floats[SlotMaterial_f_TextureHeight].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureHeight));
                    objData.floats[SlotMaterial_f_GradientScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_GradientScale));
                    objData.floats[SlotMaterial_f_ScaleX].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleX));
                    objData.floats[SlotMaterial_f_ScaleY].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleY));
                    objData.floats[SlotMaterial_f_PerspectiveFilter].Add(time, material.GetFloat(ShaderSlotMaterial_f_PerspectiveFilter));
                    objData.floats[SlotMaterial_f_VertexOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetX));
                    objData.floats[SlotMaterial_f_VertexOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetY));
                    objData.floats[SlotMaterial_f_LightAngle].Add(time, material.GetFloat(ShaderSlotMaterial_f_LightAngle));
                    objData.colors[SlotMaterial_c_SpecularColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecularColor));
                    objData.floats[SlotMaterial_f_SpecularPower].Add(time, material.GetFloat(ShaderSlotMaterial_f_SpecularPower));
                    objData.floats[SlotMaterial_f_Reflectivity].Add(time, material.GetFloat(ShaderSlotMaterial_f_Reflectivity));
                    objData.floats[SlotMaterial_f_Diffuse].Add(time, material.GetFloat(ShaderSlotMaterial_f_Diffuse));
                    objData.floats[SlotMaterial_f_Ambient].Add(time, material.GetFloat(ShaderSlotMaterial_f_Ambient));
                    objData.colors[SlotMaterial_c_UnderlayColor].Add(time, material.GetColor(ShaderSlotMaterial_c_UnderlayColor));
                    objData.floats[SlotMaterial_f_UnderlayOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetX));
                    objData.floats[SlotMaterial_f_UnderlayOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetY));
                    objData.floats[SlotMaterial_f_UnderlayDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayDilate));
                    objData.floats[SlotMaterial_f_UnderlaySoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlaySoftness));
                    objData.vec4s[SlotMaterial_v_MaskCoord].Add(time, material.GetVector(ShaderSlotMaterial_v_MaskCoord));
                    objData.vec4s[SlotMaterial_v_ClipRect].Add(time, material.GetVector(ShaderSlotMaterial_v_ClipRect));
                    objData.floats[SlotMaterial_f_MaskSoftnessX].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessX));
                    objData.floats[SlotMaterial_f_MaskSoftnessY].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessY));
                }
                break;
            // Five reads: MainTex, Color, ToonShade, OutlineColor and the Outline float. Outline
            // is a different slot from OutlineWidth.
            case 35: // "MELNEDOR/StandardToonFixLightPos"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.refs[SlotMaterial_t_ToonShade].Add(time, material.GetTexture(ShaderSlotMaterial_t_ToonShade));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.floats[SlotMaterial_f_Outline].Add(time, material.GetFloat(ShaderSlotMaterial_f_Outline));
                }
                break;
            // Four texture references. MainTex and TapMedium are shared with case 4;
            // TapLowBackground and TapLowForeground take the place of TapLow and TapHigh.
            case 36: // "MELNEDOR/ToonMulti_Fog"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_TapMedium].Add(time, material.GetTexture(ShaderSlotMaterial_t_TapMedium));
                    objData.refs[SlotMaterial_t_TapLowBackground].Add(time, material.GetTexture(ShaderSlotMaterial_t_TapLowBackground));
                    objData.refs[SlotMaterial_t_TapLowForeground].Add(time, material.GetTexture(ShaderSlotMaterial_t_TapLowForeground));
                }
                break;
            // Four reads: MainTex, Color, fPixelSnap and Angle. No other case writes the Angle
            // float slot.
            case 37: // "NGUI/2D/Unlit Transparent Colored Rounded Gradient"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                    objData.floats[SlotMaterial_f_Angle].Add(time, material.GetFloat(ShaderSlotMaterial_f_Angle));
                }
                break;
            // Same pair as case 19, MainTex and Bloom, written to the same two refs entries.
            case 38: // "Hidden/Bloom" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_Bloom].Add(time, material.GetTexture(ShaderSlotMaterial_t_Bloom));
                }
                break;
            // Three textures: MainTex, RandomTexture and SSAO. No other case writes the last two.
            case 39: // "Hidden/ScreenSpaceAmbientOcclusion" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_RandomTexture].Add(time, material.GetTexture(ShaderSlotMaterial_t_RandomTexture));
                    objData.refs[SlotMaterial_t_SSAO].Add(time, material.GetTexture(ShaderSlotMaterial_t_SSAO));
                }
                break;
            // MainTex is the only recorded value.
            case 40: // "FX/Unlit/Cutout" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex and RgbTex, the first two of the four textures that case 9 reads.
            case 41: // "MELNEDOR/Lut3D" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_RgbTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RgbTex));
                }
                break;
            // Same three texture slots as case 2, in the same order: MainTex, GrainTex,
            // ScratchTex.
            case 42: // "FX/GrainCutoff" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_GrainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_GrainTex));
                    objData.refs[SlotMaterial_t_ScratchTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_ScratchTex));
                }
                break;
            // 14 reads: MainTex, the six stencil and ColorMask floats, FaceTex, FaceColor,
            // VertexOffsetX and VertexOffsetY, the ClipRect vector and the two MaskSoftness
            // floats. That is 2 textures, 10 floats, 1 color and 1 vector.
            case 43: // "MELNEDOR/VertexColors_LiteShiny"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
                    objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
                    objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
                    objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
                    objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
                    objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
                    objData.refs[SlotMaterial_t_FaceTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FaceTex));
                    objData.colors[SlotMaterial_c_FaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_FaceColor));
                    objData.floats[SlotMaterial_f_VertexOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetX));
                    objData.floats[SlotMaterial_f_VertexOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetY));
                    objData.vec4s[SlotMaterial_v_ClipRect].Add(time, material.GetVector(ShaderSlotMaterial_v_ClipRect));
                    objData.floats[SlotMaterial_f_MaskSoftnessX].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessX));
                    objData.floats[SlotMaterial_f_MaskSoftnessY].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessY));
                }
                break;
            // Ten reads: MainTex, Color, the six stencil and ColorMask floats, the ClipRect vector
            // and the UseUIAlphaClip float. UseUIAlphaClip is also written by cases 221 to 231.
            case 44: // "NGUI/Unlit Transparent Colored_NoClip"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
                    objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
                    objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
                    objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
                    objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
                    objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
                    objData.vec4s[SlotMaterial_v_ClipRect].Add(time, material.GetVector(ShaderSlotMaterial_v_ClipRect));
                    objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
                }
                break;
            // Three textures: MainTex, HrDepthTex and LrDepthTex. No other case writes the two
            // depth slots.
            case 45: // "TextMeshPro/Mobile/Distance Field_Aura"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_HrDepthTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_HrDepthTex));
                    objData.refs[SlotMaterial_t_LrDepthTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_LrDepthTex));
                }
                break;
            // 36 reads. It is case 20's list with StencilComp through StencilReadMask inserted
            // before ColorMask and the MaskTex texture added at the end. That gives 2 textures, 29
            // floats, 3 colors and 2 vectors.
            case 46: // "MELNEDOR/VertColorsDist_NoClip"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
                    objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
                    objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
                    objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
                    objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
                    objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
                    objData.colors[SlotMaterial_c_FaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_FaceColor));
                    objData.floats[SlotMaterial_f_FaceDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceDilate));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_f_OutlineSoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineSoftness));
                    objData.floats[SlotMaterial_f_WeightNormal].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightNormal));
                    objData.floats[SlotMaterial_f_WeightBold].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightBold));
                    objData.floats[SlotMaterial_f_ShaderFlags].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShaderFlags));
                    objData.floats[SlotMaterial_f_ScaleRatioA].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioA));
                    objData.floats[SlotMaterial_f_ScaleRatioB].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioB));
                    objData.floats[SlotMaterial_f_ScaleRatioC].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioC));
                    objData.floats[SlotMaterial_f_TextureWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureWidth));
                    objData.floats[SlotMaterial_f_TextureHeight].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureHeight));
                    objData.floats[SlotMaterial_f_GradientScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_GradientScale));
                    objData.floats[SlotMaterial_f_ScaleX].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleX));
                    objData.floats[SlotMaterial_f_ScaleY].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleY));
                    objData.floats[SlotMaterial_f_PerspectiveFilter].Add(time, material.GetFloat(ShaderSlotMaterial_f_PerspectiveFilter));
                    objData.floats[SlotMaterial_f_VertexOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetX));
                    objData.floats[SlotMaterial_f_VertexOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetY));
                    objData.colors[SlotMaterial_c_UnderlayColor].Add(time, material.GetColor(ShaderSlotMaterial_c_UnderlayColor));
                    objData.floats[SlotMaterial_f_UnderlayOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetX));
                    objData.floats[SlotMaterial_f_UnderlayOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetY));
                    objData.floats[SlotMaterial_f_UnderlayDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayDilate));
                    objData.floats[SlotMaterial_f_UnderlaySoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlaySoftness));
                    objData.vec4s[SlotMaterial_v_MaskCoord].Add(time, material.GetVector(ShaderSlotMaterial_v_MaskCoord));
                    objData.vec4s[SlotMaterial_v_ClipRect].Add(time, material.GetVector(ShaderSlotMaterial_v_ClipRect));
                    objData.floats[SlotMaterial_f_MaskSoftnessX].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessX));
                    objData.floats[SlotMaterial_f_MaskSoftnessY].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessY));
                    // MaskTex is read last, after all float, color and vector values. Only this
                    // case writes that texture slot.
                    objData.refs[SlotMaterial_t_MaskTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MaskTex));
                }
                break;
            // MainTex only.
            case 47: // "FX/UI/TextureMaskAlpha"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // One texture, MainTex, and nothing more.
            case 48: // "MELNEDOR/OutlinedAdd"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Five reads: MainTex, Color, OutlineColor, the Outline float and Ramp. Ramp is the
            // slot shared with case 51. Cases 67 and 68 use the separate RampTex slot.
            case 49: // "MELNEDOR/ShinyDiffuse"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.floats[SlotMaterial_f_Outline].Add(time, material.GetFloat(ShaderSlotMaterial_f_Outline));
                    objData.refs[SlotMaterial_t_Ramp].Add(time, material.GetTexture(ShaderSlotMaterial_t_Ramp));
                }
                break;
            // A single MainTex sample per call.
            case 50: // "MELNEDOR/Shiny"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Three reads: MainTex, Color and Ramp, with Ramp going to the same refs entry that
            // case 49 writes.
            case 51: // "Legacy Shaders/Transparent/Cutout/VertexLit"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.refs[SlotMaterial_t_Ramp].Add(time, material.GetTexture(ShaderSlotMaterial_t_Ramp));
                }
                break;
            // MainTex alone.
            case 52: // "FX/AmpForce2" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex and Source. Only this case writes the Source slot.
            case 53: // "FX/ColorNeon3Zig" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_Source].Add(time, material.GetTexture(ShaderSlotMaterial_t_Source));
                }
                break;
            // Four textures: MainTex, NoiseTex, VelTex, NeighbourMaxTex. Case 60 reads the
            // identical four in the same order.
            case 54: // "Hidden/MELNEDORMotionBlur" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_NoiseTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_NoiseTex));
                    objData.refs[SlotMaterial_t_VelTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_VelTex));
                    objData.refs[SlotMaterial_t_NeighbourMaxTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_NeighbourMaxTex));
                }
                break;
            // One MainTex read.
            case 55: // "FX/WhiteCutout" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Five reads: MainTex, RemapTex, the RemapStrength float, RemapStrengthMask and the
            // RemapColorModulation color. RemapTex is also written by case 81.
            case 56: // "Hidden/ColorRemapping2" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_RemapTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RemapTex));
                    objData.floats[SlotMaterial_f_RemapStrength].Add(time, material.GetFloat(ShaderSlotMaterial_f_RemapStrength));
                    objData.refs[SlotMaterial_t_RemapStrengthMask].Add(time, material.GetTexture(ShaderSlotMaterial_t_RemapStrengthMask));
                    objData.colors[SlotMaterial_c_RemapColorModulation].Add(time, material.GetColor(ShaderSlotMaterial_c_RemapColorModulation));
                }
                break;
            // No MainTex here. The reads are Color, then ShadowTex and FalloffTex. Case 75 reads
            // the same two textures without the color.
            case 57: // "FX/Lightspot"
                {
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.refs[SlotMaterial_t_ShadowTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_ShadowTex));
                    objData.refs[SlotMaterial_t_FalloffTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FalloffTex));
                }
                break;
            // MainTex and NonBlurredTex. Case 93 reads the same pair.
            case 58: // "Hidden/GlassRef" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_NonBlurredTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_NonBlurredTex));
                }
                break;
            // Only MainTex is sampled.
            case 59: // "Curved/CurvedDiffuse"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Identical reads to case 54: MainTex, NoiseTex, VelTex and NeighbourMaxTex, into the
            // same four refs entries.
            case 60: // "Hidden/MotionBlurAdaptive" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_NoiseTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_NoiseTex));
                    objData.refs[SlotMaterial_t_VelTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_VelTex));
                    objData.refs[SlotMaterial_t_NeighbourMaxTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_NeighbourMaxTex));                    
                }
                break;
            // MainTex only.
            case 61: // "FX/Unlit/Cutout_Transparent" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));                    
                }
                break;
            // Five reads: MainTex, fPixelSnap, AuraColor, EffectTex and the TimeDisplacement
            // float. AuraColor is shared with case 33.
            case 62: // "MELNEDOR/Outlined"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                    objData.colors[SlotMaterial_c_AuraColor].Add(time, material.GetColor(ShaderSlotMaterial_c_AuraColor));
                    objData.refs[SlotMaterial_t_EffectTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_EffectTex));
                    objData.floats[SlotMaterial_f_TimeDisplacement].Add(time, material.GetFloat(ShaderSlotMaterial_f_TimeDisplacement));
                }
                break;
            // MainTex and NoiseTex. Case 73 reads the same pair. NoiseTex is also one of the four
            // textures in cases 54 and 60.
            case 63: // "Hidden/FuriousFXOIT2" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_NoiseTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_NoiseTex));
                }
                break;
            // MainTex alone.
            case 64: // "MELNEDOR/Clipping" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // One MainTex read into refs.
            case 65: // "FX/stencilmask"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Empty body: no getter and no Add is called, so this id records nothing and material
            // is never touched.
            case 66: // "Legacy Shaders/VertexLit" Removing
                {
                }
                break;
            // Two texture references: MainTex and RampTex. Case 68 reads the identical pair.
            // RampTex is a different slot from Ramp.
            case 67: // "MELNEDOR/ShinyOut" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_RampTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RampTex));
                }
                break;
            // Same two reads as case 67: MainTex and RampTex.
            case 68: // "MELNEDOR/ShinyDiffuseNoOutline Removing"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_RampTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RampTex));
                }
                break;
            // MainTex only.
            case 69: // "FX/FadeUnlit" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // A single texture sample, MainTex.
            case 70: // "FX/Simple/Cutout" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex only. No color is read for this id.
            case 71: // "NGUI/2D/Unlit Grayscale - Colored"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex and CurTex. Only this case writes CurTex.
            case 72: // "FX/ImageNeon" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_CurTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_CurTex));
                }
                break;
            // Same pair as case 63: MainTex and NoiseTex.
            case 73: // "FX/AmpForce3" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_NoiseTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_NoiseTex));
                }
                break;
            // Three reads: MainTex, Color and the Mask texture. Mask is also written by cases 225
            // and 226.
            case 74: // "FX/Rainbow" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.refs[SlotMaterial_t_Mask].Add(time, material.GetTexture(ShaderSlotMaterial_t_Mask));
                }
                break;
            // No MainTex. Only ShadowTex and FalloffTex are read, the same two textures as case 57
            // without its color.
            case 75: // "Projector/ColorBlended"
                {
                    objData.refs[SlotMaterial_t_ShadowTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_ShadowTex));
                    objData.refs[SlotMaterial_t_FalloffTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FalloffTex));
                }
                break;
            // MainTex and VignetteTex. Only this case writes VignetteTex.
            case 76: // "Hidden/CableColorReplacement_AmpForce3" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_VignetteTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_VignetteTex));
                }
                break;
            // 64 reads in exactly the order of case 13: 5 textures, 49 floats, 7 colors and 3
            // vectors. The two cases are separate code, so a change to one list does not carry
            // over to the other.
            case 77: // "TextMeshPro/Distance Field Overlay"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
                    objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
                    objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
                    objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
                    objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
                    objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
                    objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
                    objData.refs[SlotMaterial_t_FaceTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FaceTex));
                    objData.floats[SlotMaterial_f_FaceUVSpeedX].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceUVSpeedX));
                    objData.floats[SlotMaterial_f_FaceUVSpeedY].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceUVSpeedY));
                    objData.colors[SlotMaterial_c_FaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_FaceColor));
                    objData.floats[SlotMaterial_f_FaceDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_FaceDilate));
                    objData.colors[SlotMaterial_c_OutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_OutlineColor));
                    objData.refs[SlotMaterial_t_OutlineTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_OutlineTex));
                    objData.floats[SlotMaterial_f_OutlineUVSpeedX].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineUVSpeedX));
                    objData.floats[SlotMaterial_f_OutlineUVSpeedY].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineUVSpeedY));
                    objData.floats[SlotMaterial_f_OutlineWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineWidth));
                    objData.floats[SlotMaterial_f_OutlineSoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_OutlineSoftness));
                    objData.floats[SlotMaterial_f_Bevel].Add(time, material.GetFloat(ShaderSlotMaterial_f_Bevel));
                    objData.floats[SlotMaterial_f_BevelOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelOffset));
                    objData.floats[SlotMaterial_f_BevelWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelWidth));
                    objData.floats[SlotMaterial_f_BevelClamp].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelClamp));
                    objData.floats[SlotMaterial_f_BevelRoundness].Add(time, material.GetFloat(ShaderSlotMaterial_f_BevelRoundness));
                    objData.floats[SlotMaterial_f_BumpOutline].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpOutline));
                    objData.floats[SlotMaterial_f_BumpFace].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpFace));
                    objData.colors[SlotMaterial_c_ReflectFaceColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectFaceColor));
                    objData.colors[SlotMaterial_c_ReflectOutlineColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectOutlineColor));
                    objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
                    objData.vec4s[SlotMaterial_v_EnvMatrixRotation].Add(time, material.GetVector(ShaderSlotMaterial_v_EnvMatrixRotation));
                    objData.colors[SlotMaterial_c_GlowColor].Add(time, material.GetColor(ShaderSlotMaterial_c_GlowColor));
                    objData.floats[SlotMaterial_f_GlowOffset].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOffset));
                    objData.floats[SlotMaterial_f_GlowInner].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowInner));
                    objData.floats[SlotMaterial_f_GlowOuter].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowOuter));
                    objData.floats[SlotMaterial_f_GlowPower].Add(time, material.GetFloat(ShaderSlotMaterial_f_GlowPower));
                    objData.floats[SlotMaterial_f_WeightNormal].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightNormal));
                    objData.floats[SlotMaterial_f_WeightBold].Add(time, material.GetFloat(ShaderSlotMaterial_f_WeightBold));
                    objData.floats[SlotMaterial_f_ShaderFlags].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShaderFlags));
                    objData.floats[SlotMaterial_f_ScaleRatioA].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioA));
                    objData.floats[SlotMaterial_f_ScaleRatioB].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioB));
                    objData.floats[SlotMaterial_f_ScaleRatioC].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleRatioC));
                    objData.floats[SlotMaterial_f_TextureWidth].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureWidth));
                    objData.floats[SlotMaterial_f_TextureHeight].Add(time, material.GetFloat(ShaderSlotMaterial_f_TextureHeight));
                    objData.floats[SlotMaterial_f_GradientScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_GradientScale));
                    objData.floats[SlotMaterial_f_ScaleX].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleX));
                    objData.floats[SlotMaterial_f_ScaleY].Add(time, material.GetFloat(ShaderSlotMaterial_f_ScaleY));
                    objData.floats[SlotMaterial_f_PerspectiveFilter].Add(time, material.GetFloat(ShaderSlotMaterial_f_PerspectiveFilter));
                    objData.floats[SlotMaterial_f_VertexOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetX));
                    objData.floats[SlotMaterial_f_VertexOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_VertexOffsetY));
                    objData.floats[SlotMaterial_f_LightAngle].Add(time, material.GetFloat(ShaderSlotMaterial_f_LightAngle));
                    objData.colors[SlotMaterial_c_SpecularColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecularColor));
                    objData.floats[SlotMaterial_f_SpecularPower].Add(time, material.GetFloat(ShaderSlotMaterial_f_SpecularPower));
                    objData.floats[SlotMaterial_f_Reflectivity].Add(time, material.GetFloat(ShaderSlotMaterial_f_Reflectivity));
                    objData.floats[SlotMaterial_f_Diffuse].Add(time, material.GetFloat(ShaderSlotMaterial_f_Diffuse));
                    objData.floats[SlotMaterial_f_Ambient].Add(time, material.GetFloat(ShaderSlotMaterial_f_Ambient));
                    objData.colors[SlotMaterial_c_UnderlayColor].Add(time, material.GetColor(ShaderSlotMaterial_c_UnderlayColor));
                    objData.floats[SlotMaterial_f_UnderlayOffsetX].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetX));
                    objData.floats[SlotMaterial_f_UnderlayOffsetY].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayOffsetY));
                    objData.floats[SlotMaterial_f_UnderlayDilate].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlayDilate));
                    objData.floats[SlotMaterial_f_UnderlaySoftness].Add(time, material.GetFloat(ShaderSlotMaterial_f_UnderlaySoftness));
                    objData.vec4s[SlotMaterial_v_MaskCoord].Add(time, material.GetVector(ShaderSlotMaterial_v_MaskCoord));
                    objData.vec4s[SlotMaterial_v_ClipRect].Add(time, material.GetVector(ShaderSlotMaterial_v_ClipRect));
                    objData.floats[SlotMaterial_f_MaskSoftnessX].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessX));
                    objData.floats[SlotMaterial_f_MaskSoftnessY].Add(time, material.GetFloat(ShaderSlotMaterial_f_MaskSoftnessY));
                }
                break;
            // Three textures: MainTex, SmallTex and Curve. Curve is a different slot from ZCurve
            // in case 9.
            case 78: // "MELNEDOR/ShinyOutemission" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_SmallTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_SmallTex));
                    objData.refs[SlotMaterial_t_Curve].Add(time, material.GetTexture(ShaderSlotMaterial_t_Curve));
                }
                break;
            // One MainTex read.
            case 79: // "MELNEDOR/VertColors_Add"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex is the only value recorded for this id.
            case 80: // "Legacy Shaders/VertexLit" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Five reads: MainTex, Color, fPixelSnap, RemapTex and the RemapColor color.
            // RemapColor is a different slot from RemapColorModulation in case 56.
            case 81: // "NGUI/2D/Unlit Transparent Colored Rounded Solid Colored"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                    objData.refs[SlotMaterial_t_RemapTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RemapTex));
                    objData.colors[SlotMaterial_c_RemapColor].Add(time, material.GetColor(ShaderSlotMaterial_c_RemapColor));
                }
                break;
            // MainTex only.
            case 82: // Unlit/Transparent Cutout Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // A single MainTex sample.
            case 83: // "FX/OffsetColor"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex alone, one Add on refs.
            case 84: // "FX/Blink"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // MainTex and Skybox, with Skybox going to the entry that case 8 also writes.
            case 85: // "FX/Glow-ZMove2_Reflect"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_Skybox].Add(time, material.GetTexture(ShaderSlotMaterial_t_Skybox));
                }
                break;
            // MainTex and ColorBuffer. Case 94 reads the same pair.
            case 86: // "FX/OutlineAura" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_ColorBuffer].Add(time, material.GetTexture(ShaderSlotMaterial_t_ColorBuffer));
                }
                break;
            // MainTex and Overlay. Only this case writes the Overlay slot.
            case 87: // "Hidden/Camera_BlurredTransition"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_Overlay].Add(time, material.GetTexture(ShaderSlotMaterial_t_Overlay));
                }
                break;
            // Five reads: MainTex, Color, fPixelSnap, fSaturation and fValue. SlotMaterial_fValue
            // is a different slot from SlotMaterial_f_value, which case 177 uses.
            case 88: // "NGUI/2D/Unlit-Colored"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                    objData.floats[SlotMaterial_fSaturation].Add(time, material.GetFloat(ShaderSlotMaterial_fSaturation));
                    objData.floats[SlotMaterial_fValue].Add(time, material.GetFloat(ShaderSlotMaterial_fValue));
                }
                break;
            // MainTex only.
            case 89: // "NGUI/2D/UI-Default" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Eight reads: MainTex, BumpMap, Color, SpecColor, Shininess, EdgeLength, Parallax and
            // ParallaxMap. That is 3 textures, 2 colors and 3 floats.
            case 90: // "MELNEDOR/MotionBlur" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
                    objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
                    objData.floats[SlotMaterial_f_EdgeLength].Add(time, material.GetFloat(ShaderSlotMaterial_f_EdgeLength));
                    objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
                    objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
                }
                break;
            // MainTex plus three floats: EdgeThresholdMin, EdgeThreshold and EdgeSharpness. No
            // other case writes these three.
            case 91: // "Hidden/FinalScene_Without_Edge_Detection"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.floats[SlotMaterial_f_EdgeThresholdMin].Add(time, material.GetFloat(ShaderSlotMaterial_f_EdgeThresholdMin));
                    objData.floats[SlotMaterial_f_EdgeThreshold].Add(time, material.GetFloat(ShaderSlotMaterial_f_EdgeThreshold));
                    objData.floats[SlotMaterial_f_EdgeSharpness].Add(time, material.GetFloat(ShaderSlotMaterial_f_EdgeSharpness));
                }
                break;
            // One MainTex read.
            case 92: // "Hidden/MELNEDORFastSkin_01" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Same pair as case 58: MainTex and NonBlurredTex.
            case 93: // "FX/Transparent Glow"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_NonBlurredTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_NonBlurredTex));
                }
                break;
            // MainTex and ColorBuffer, matching case 86.
            case 94: // "FX/iceblock" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.refs[SlotMaterial_t_ColorBuffer].Add(time, material.GetTexture(ShaderSlotMaterial_t_ColorBuffer));
                }
                break;
            // Three reads: MainTex, Color and the Cutoff float. Cases 124 and 126 read the same
            // three in the same order.
            case 95: // "Nature/Tree Creator Leaves Rendertex"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
                }
                break;
            // MainTex and Color, two reads.
            case 96: // "NGUI/2D/Unlit Transparent Colored Rounded"
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
            // MainTex only.
            case 97: // "FX/PixelToonyColor3" Removing
                {
                    objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Empty body. Nothing is read from material and nothing is added to objData.
            case 98: // "FX/Skybox/PeqTMP"
                {
                }
                break;
            // Seven reads and no texture: Color, then six render-state floats (SrcBlend, DstBlend,
            // ZWrite, ZTest, Cull, ZBias). ZTest and ZBias are written by no other case.
            case 99: // "FX/SoftParticleAlphaBlendedColored_INVF_30"
                {
                    objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                    objData.floats[SlotMaterial_f_SrcBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_SrcBlend));
                    objData.floats[SlotMaterial_f_DstBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_DstBlend));
                    objData.floats[SlotMaterial_f_ZWrite].Add(time, material.GetFloat(ShaderSlotMaterial_f_ZWrite));
                    objData.floats[SlotMaterial_f_ZTest].Add(time, material.GetFloat(ShaderSlotMaterial_f_ZTest));
                    objData.floats[SlotMaterial_f_Cull].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cull));
                    objData.floats[SlotMaterial_f_ZBias].Add(time, material.GetFloat(ShaderSlotMaterial_f_ZBias));
                }
                break;
            // Empty body. A call with this id returns without reading or recording anything.
            case 100: // "VFX/Shadow" Marked for Removing
                {
                }
                break;
            // No reads; this id leaves objData unchanged.
            case 101: // "VFX/Shockwave V2" Marked for Removing
                {                    
                }
                break;
            // Empty case, so nothing is sampled.
            case 102://	"Projector/3D Shader Vision" Removing
                {
                }
                break;
            // A single MainTex read.
            case 103://	"Projector/ClaccSRight" Marked for Removing (needs SimpleTransform)
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
				}
                break;
			// MainTex only.
			case 104:// "NGUI/2D/UI-DefaultNoZ" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // One texture reference, MainTex.
            case 105: // "UI/Cutoff Default"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// MainTex alone.
			case 106://"CORE/Unlit/SimpleBumpMask" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// Empty body. This id records nothing, and material may be null without error here.
			case 107://"FX/Dissolve_Screen" // 2DPictureChangeEffect: works with Projector/ColorBlended, no replay needed
                {
                }
                break;
            // The only read is ShadowMapTexture, not MainTex. Cases 138 and 139 write the same
            // slot.
            case 108: // "FX/ShifterHintArrowsAlpha"
                {
					objData.refs[SlotMaterial_t_ShadowMapTexture].Add(time, material.GetTexture(ShaderSlotMaterial_t_ShadowMapTexture));
                }
                break;
			// Empty case; neither material nor objData is touched.
			case 109://	"VFX/Shadow" Removing
			    {
			    }
                break;
			// No reads and no Adds for this id.
			case 110://	"FX/MELNEDORPulsingGroundMarker" Removing
                {
                }
                break;
			// Empty body, nothing recorded.
			case 111://	"FX/AnimatedReppellingForceField2" Removing
                {
                }
                break;
            // Empty; the call does nothing for this id.
            case 112: //"FX/Skybox/ColorSurge" removing
                {
                }
                break;
            // Same three reads as cases 24 and 174: MainTex, Color and fPixelSnap.
            case 113: // "dsLAB/Sprites/Default"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                }
                break;
            // MainTex only.
            case 114: // "MELNEDOR/ShinyDiffuseNoOutlineNoPostNoFade"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
            // Three reads: MainTex, BumpMap and Color. Case 145 reads the same three in the same
            // order.
            case 115: // "FX/Additive (Soft)"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
			// Five reads: MainTex, BumpMap, Color, SpecColor and Shininess. Case 146 reads the
			// identical list.
			case 116:// "FX/AdditiveDetail" Removing
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
			    }
                break;
			// MainTex and Color. Cases 147 and 149 read the same two.
			case 117:// "FX/AdditiveFast"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
			// Four reads: MainTex, Color, SpecColor and Shininess. Case 150 matches this list.
			case 118: // "FX/AdditiveDiffuseSpecularFast"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
				}
                break;
			// Five reads: MainTex, BumpMap, Color, the Parallax float and ParallaxMap. Case 151
			// reads the same five.
			case 119:// "FX/AdditiveParallax" Removing
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
			    }
                break;

            // Seven reads: MainTex, BumpMap, Color, SpecColor, Shininess, Parallax and
            // ParallaxMap. Case 152 is identical.
            case 120:// "FX/AdditiveParallaxSpec" Removing
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
			    }
                break;

            // Five reads, ending with Emission as a color (SlotMaterial_c_Emission). Cases 130 to
            // 136 instead use a float slot named SlotMaterial_f_Emission, so the two never share a
            // track.
            case 121:// "FX/AdditiveSelfIllum" Removing
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.colors[SlotMaterial_c_Emission].Add(time, material.GetColor(ShaderSlotMaterial_c_Emission));
			    }
                break;
			// Four reads: MainTex, BumpMap, Color and Cutoff.
			case 122:// "FX/Bumped Specular Transparent Cutout" Removing
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
			    }
                break;
			// Six reads: MainTex, BumpMap, Color, SpecColor, Shininess and Cutoff.
			case 123:// "FX/Bumped Specular Transparent Cutout Emission" Removing
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
			    }
                break;
			// Three reads: MainTex, Color and Cutoff, the same as cases 95 and 126.
			case 124:// "FX/DiffuseCut" Removing
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
			    }
                break;
			// Five reads: MainTex, Color, SpecColor, Shininess and Cutoff.
			case 125:// "FX/DiffuseSpecularAlphaPlant"  - Not necessary to replay
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
			    }
                break;
			// Identical to case 124: MainTex, Color and Cutoff.
			case 126:// "FX/DiffuseSpecularFast" Removing
			    {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
			    }
                break;
            // Six reads: MainTex, Color, SpecColor, Shininess, Cutoff and the Emission color.
            case 127:// "FX/DiffuseSpecularNoTwoMaterial" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.colors[SlotMaterial_c_Emission].Add(time, material.GetColor(ShaderSlotMaterial_c_Emission));
                }
                break;
			// Three reads: MainTex, Color and DecalTex. Only this case writes DecalTex.
			case 128: // "FX/Relief/Specular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_DecalTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DecalTex));
                }
                break;
			// MainTex only.
			case 129:// "FX/Glow-Z2_2" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// Five reads: MainTex, BumpMap, Color, the Emission float and the Illum texture.
			case 130:// "FX/Emissive/Bumped Specular Offset Reflective" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Emission].Add(time, material.GetFloat(ShaderSlotMaterial_f_Emission));
					objData.refs[SlotMaterial_t_Illum].Add(time, material.GetTexture(ShaderSlotMaterial_t_Illum));
                }
                break;
			// Seven reads: MainTex, BumpMap, Color, SpecColor, Shininess, the Emission float and
			// Illum.
			case 131: // "FX/Emissive/ColorSpecBumped" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Emission].Add(time, material.GetFloat(ShaderSlotMaterial_f_Emission));
					objData.refs[SlotMaterial_t_Illum].Add(time, material.GetTexture(ShaderSlotMaterial_t_Illum));
                }
                break;
            // Four reads: MainTex, Color, the Emission float and Illum.
            case 132: // "FX/Emissive/ColorSpecMain" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Emission].Add(time, material.GetFloat(ShaderSlotMaterial_f_Emission));
					objData.refs[SlotMaterial_t_Illum].Add(time, material.GetTexture(ShaderSlotMaterial_t_Illum));
                }
                break;
            // Six reads: MainTex, Color, SpecColor, Shininess, the Emission float and Illum. Case
            // 136 reads the same six in the same order.
            case 133: // "FX/Emissive/ColorSpecMainEmissive" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Emission].Add(time, material.GetFloat(ShaderSlotMaterial_f_Emission));
					objData.refs[SlotMaterial_t_Illum].Add(time, material.GetTexture(ShaderSlotMaterial_t_Illum));
                }
                break;
            // Seven reads: MainTex, BumpMap, Color, Parallax, ParallaxMap, the Emission float and
            // Illum.
            case 134: // "FX/Emissive/ColorSpecMainParallel" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
					objData.floats[SlotMaterial_f_Emission].Add(time, material.GetFloat(ShaderSlotMaterial_f_Emission));
					objData.refs[SlotMaterial_t_Illum].Add(time, material.GetTexture(ShaderSlotMaterial_t_Illum));
                }
                break;
            // Nine reads: 4 textures (MainTex, BumpMap, ParallaxMap, Illum), 2 colors and 3 floats
            // (Shininess, Parallax, Emission).
            case 135: // "FX/Emissive/ColorSpecSpecParallaxOccl" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
					objData.floats[SlotMaterial_f_Emission].Add(time, material.GetFloat(ShaderSlotMaterial_f_Emission));
					objData.refs[SlotMaterial_t_Illum].Add(time, material.GetTexture(ShaderSlotMaterial_t_Illum));
                }
                break;
            // Same six reads as case 133, ending with the Emission float and Illum.
            case 136: // "FX/Emissive/ColorSpecSpecParallax" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Emission].Add(time, material.GetFloat(ShaderSlotMaterial_f_Emission));
					objData.refs[SlotMaterial_t_Illum].Add(time, material.GetTexture(ShaderSlotMaterial_t_Illum));
                }
                break;
            // Only the SrcBlend and DstBlend floats are read; no texture or color is sampled.
            case 137: // "FX/GlowCulled" Removing
                {
					objData.floats[SlotMaterial_f_SrcBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_SrcBlend));
					objData.floats[SlotMaterial_f_DstBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_DstBlend));
                }
                break;
			// Five reads: SrcBlend and DstBlend, then the ShadowMapTexture, LightTexture0 and
			// LightTextureB0 textures.
			case 138:// "FX/GlowCulledRendertex" Removing
                {
					objData.floats[SlotMaterial_f_SrcBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_SrcBlend));
					objData.floats[SlotMaterial_f_DstBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_DstBlend));
					objData.refs[SlotMaterial_t_ShadowMapTexture].Add(time, material.GetTexture(ShaderSlotMaterial_t_ShadowMapTexture));
					objData.refs[SlotMaterial_t_LightTexture0].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightTexture0));
					objData.refs[SlotMaterial_t_LightTextureB0].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightTextureB0));
                }
                break;
			// The three texture slots from case 138 (ShadowMapTexture, LightTexture0,
			// LightTextureB0) without the blend floats.
			case 139:// "FX/GlowFullShader" Removing
                {
					objData.refs[SlotMaterial_t_ShadowMapTexture].Add(time, material.GetTexture(ShaderSlotMaterial_t_ShadowMapTexture));
					objData.refs[SlotMaterial_t_LightTexture0].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightTexture0));
					objData.refs[SlotMaterial_t_LightTextureB0].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightTextureB0));
                }
                break;
			// Four reads: MainTex, BumpMap, Color and LightMap.
			case 140:// "FX/Light Weight Lighting" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_LightMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightMap));
                }
                break;
			// Six reads: MainTex, BumpMap, Color, SpecColor, Shininess and LightMap.
			case 141: // "FX/LightWeightLightingSpecular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.refs[SlotMaterial_t_LightMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightMap));
                }
                break;
			// Three reads: MainTex, Color and LightMap.
			case 142:// "FX/Lightmap" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_LightMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightMap));
                }
                break;
			// Five reads: MainTex, Color, SpecColor, Shininess and LightMap. Case 144 reads the
			// same five in the same order.
			case 143:// "FX/LightmapSpecular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.refs[SlotMaterial_t_LightMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightMap));
                }
                break;
			// Same five reads as case 143, ending with LightMap.
			case 144:// "FX/LightmapSpecularEmis" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.refs[SlotMaterial_t_LightMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_LightMap));
                }
                break;
			// MainTex, BumpMap and Color, the same three as case 115.
			case 145: // "FX/NormalmappedDiffuse" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
			// Same list as case 116: MainTex, BumpMap, Color, SpecColor and Shininess.
			case 146:// "FX/NormalmappedSpecular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
                }
                break;
			// MainTex and Color, matching cases 117 and 149.
			case 147:// "FX/Overlay/Additive" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
			// Three reads: MainTex, Color and Detail. Detail is a different slot from DetailTex
			// and DetailMask.
			case 148:// "FX/Overlay/Detail" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Detail].Add(time, material.GetTexture(ShaderSlotMaterial_t_Detail));
                }
                break;
			// MainTex and Color, two reads.
			case 149:// "FX/Overlay/Diffuse" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
			// Four reads, the same as case 118: MainTex, Color, SpecColor and Shininess.
			case 150:// "FX/Overlay/Specular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
                }
                break;
			// Same five reads as case 119, with Parallax and ParallaxMap at the end.
			case 151:// "FX/ParallaxDiffuse" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
                }
                break;
			// Seven reads, the same list as case 120.
			case 152:// "FX/ParallaxSpecular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
                }
                break;
			// Same five reads as case 121, ending with the Emission color.
			case 153:// "FX/ParallaxSpecularEmissive" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.colors[SlotMaterial_c_Emission].Add(time, material.GetColor(ShaderSlotMaterial_c_Emission));
                }
                break;
			// Three reads: MainTex, TintColor and the InvFade float. Cases 155 and 157 read the
			// same three.
			case 154: // "Particles/Additive" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_TintColor].Add(time, material.GetColor(ShaderSlotMaterial_c_TintColor));
					objData.floats[SlotMaterial_f_InvFade].Add(time, material.GetFloat(ShaderSlotMaterial_f_InvFade));
                }
                break;
			// Identical to case 154: MainTex, TintColor and InvFade.
			case 155: // "Particles/Multiply" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_TintColor].Add(time, material.GetColor(ShaderSlotMaterial_c_TintColor));
					objData.floats[SlotMaterial_f_InvFade].Add(time, material.GetFloat(ShaderSlotMaterial_f_InvFade));
                }
                break;
			// MainTex and InvFade only, with no tint color. Cases 158, 159 and 160 read the same
			// pair.
			case 156: // "Particles/Alpha Blended" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_InvFade].Add(time, material.GetFloat(ShaderSlotMaterial_f_InvFade));
                }
                break;
            // Same three reads as case 154.
            case 157: //	"Particles/VertexLit Blended" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_TintColor].Add(time, material.GetColor(ShaderSlotMaterial_c_TintColor));
					objData.floats[SlotMaterial_f_InvFade].Add(time, material.GetFloat(ShaderSlotMaterial_f_InvFade));
                }
                break;

            // MainTex and InvFade, as in case 156.
            case 158: // "Particles/Additive (Soft)" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_InvFade].Add(time, material.GetFloat(ShaderSlotMaterial_f_InvFade));
                }
                break;

            // Same pair as case 156: MainTex and InvFade.
            case 159: // "Particles/Additive (Soft Colored)" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_InvFade].Add(time, material.GetFloat(ShaderSlotMaterial_f_InvFade));
                }
                break;

            // MainTex and InvFade again, into the same two entries as cases 156, 158 and 159.
            case 160: //"Particles/Multiply (Double)" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_InvFade].Add(time, material.GetFloat(ShaderSlotMaterial_f_InvFade));
                }
                break;
            // MainTex and the EmisColor color. Case 189 reads the same pair. EmisColor is a
            // different slot from EmissionColor.
            case 161: // "Particles/Standard Surface" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_EmisColor].Add(time, material.GetColor(ShaderSlotMaterial_c_EmisColor));
                }
                break;
			// Five reads: MainTex, BumpMap, Color, Cube and ReflectColor. Case 163 is identical.
			case 162:// "Reflective/Bumped Diffuse" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// Same five reads as case 162.
			case 163: // "Reflective/Bumped Unlit" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// Seven reads: MainTex, BumpMap, Color, Cube, SpecColor, Shininess and ReflectColor.
			// Case 165 is identical.
			case 164:// "Reflective/Bumped Specular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// Same seven reads as case 164.
			case 165:// "Reflective/Bumped Specular Masked" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// Four reads: MainTex, Color, Cube and ReflectColor. Case 170 reads the same four.
			case 166:// "Reflective/Diffuse" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// Six reads: MainTex, Color, Cube, SpecColor, Shininess and ReflectColor.
			case 167:// "Reflective/Diffuse Unlit" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// Seven reads: MainTex, BumpMap, Color, Cube, Parallax, ParallaxMap and ReflectColor.
			case 168:// "Reflective/ParallaxBumped Diffuse" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// Nine reads: 4 textures (MainTex, BumpMap, Cube, ParallaxMap), 3 colors (Color,
			// SpecColor, ReflectColor) and 2 floats (Shininess, Parallax).
			case 169:// "Reflective/ParallaxBumped Specular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// Same four reads as case 166.
			case 170:// "Reflective/Specular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Cube].Add(time, material.GetTexture(ShaderSlotMaterial_t_Cube));
					objData.colors[SlotMaterial_c_ReflectColor].Add(time, material.GetColor(ShaderSlotMaterial_c_ReflectColor));
                }
                break;
			// No MainTex. The reads are Tint, Exposure, Rotation and the Tex texture. Only this
			// case writes Tex.
			case 171:// "Skybox/6 Sided" Removing
                {
					objData.colors[SlotMaterial_c_Tint].Add(time, material.GetColor(ShaderSlotMaterial_c_Tint));
					objData.floats[SlotMaterial_f_Exposure].Add(time, material.GetFloat(ShaderSlotMaterial_f_Exposure));
					objData.floats[SlotMaterial_f_Rotation].Add(time, material.GetFloat(ShaderSlotMaterial_f_Rotation));
					objData.refs[SlotMaterial_t_Tex].Add(time, material.GetTexture(ShaderSlotMaterial_t_Tex));
                }
                break;
			// Six reads and no texture: four floats (Exposure, SunDisk, SunSize,
			// AtmosphereThickness) and two colors (SkyTint, GroundColor).
			case 172:// "Skybox/Procedural" Removing
                {
					objData.floats[SlotMaterial_f_Exposure].Add(time, material.GetFloat(ShaderSlotMaterial_f_Exposure));
					objData.floats[SlotMaterial_f_SunDisk].Add(time, material.GetFloat(ShaderSlotMaterial_f_SunDisk));
					objData.floats[SlotMaterial_f_SunSize].Add(time, material.GetFloat(ShaderSlotMaterial_f_SunSize));
					objData.floats[SlotMaterial_f_AtmosphereThickness].Add(time, material.GetFloat(ShaderSlotMaterial_f_AtmosphereThickness));
					objData.colors[SlotMaterial_c_SkyTint].Add(time, material.GetColor(ShaderSlotMaterial_c_SkyTint));
					objData.colors[SlotMaterial_c_GroundColor].Add(time, material.GetColor(ShaderSlotMaterial_c_GroundColor));
                }
                break;
			// Nine reads: Tint, Exposure, Rotation, then six face textures in the order Front,
			// Back, Left, Right, Up, Down. Case 192 reads the same six faces alone.
			case 173:// "Skybox/Cubemap" Removing
                {
					objData.colors[SlotMaterial_c_Tint].Add(time, material.GetColor(ShaderSlotMaterial_c_Tint));
					objData.floats[SlotMaterial_f_Exposure].Add(time, material.GetFloat(ShaderSlotMaterial_f_Exposure));
					objData.floats[SlotMaterial_f_Rotation].Add(time, material.GetFloat(ShaderSlotMaterial_f_Rotation));
					objData.refs[SlotMaterial_t_FrontTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FrontTex));
					objData.refs[SlotMaterial_t_BackTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_BackTex));
					objData.refs[SlotMaterial_t_LeftTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_LeftTex));
					objData.refs[SlotMaterial_t_RightTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RightTex));
					objData.refs[SlotMaterial_t_UpTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_UpTex));
					objData.refs[SlotMaterial_t_DownTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DownTex));
                }
                break;
			// MainTex, Color and fPixelSnap, the same three as cases 24 and 113.
			case 174:// "Sprites/Default" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_fPixelSnap].Add(time, material.GetFloat(ShaderSlotMaterial_fPixelSnap));
                }
                break;
			// 23 reads: 9 textures, 2 colors (Color, EmissionColor) and 12 floats, including
			// Metallic, Glossiness, Mode and UVSec. This case and case 176 are the only ones that
			// write the Metallic float and MetallicGlossMap.
			case 175: // "Standard " Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.floats[SlotMaterial_f_SrcBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_SrcBlend));
					objData.floats[SlotMaterial_f_DstBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_DstBlend));
					objData.floats[SlotMaterial_f_ZWrite].Add(time, material.GetFloat(ShaderSlotMaterial_f_ZWrite));
					objData.floats[SlotMaterial_f_Glossiness].Add(time, material.GetFloat(ShaderSlotMaterial_f_Glossiness));
					objData.floats[SlotMaterial_f_Metallic].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic));
					objData.refs[SlotMaterial_t_MetallicGlossMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_MetallicGlossMap));
					objData.floats[SlotMaterial_f_BumpScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpScale));
					objData.floats[SlotMaterial_f_OcclusionStrength].Add(time, material.GetFloat(ShaderSlotMaterial_f_OcclusionStrength));
					objData.refs[SlotMaterial_t_OcclusionMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_OcclusionMap));
					objData.colors[SlotMaterial_c_EmissionColor].Add(time, material.GetColor(ShaderSlotMaterial_c_EmissionColor));
					objData.refs[SlotMaterial_t_EmissionMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_EmissionMap));
					objData.refs[SlotMaterial_t_DetailMask].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailMask));
					objData.refs[SlotMaterial_t_DetailAlbedoMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailAlbedoMap));
					objData.floats[SlotMaterial_f_DetailNormalMapScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_DetailNormalMapScale));
					objData.refs[SlotMaterial_t_DetailNormalMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailNormalMap));
					objData.floats[SlotMaterial_f_UVSec].Add(time, material.GetFloat(ShaderSlotMaterial_f_UVSec));
					objData.floats[SlotMaterial_f_Mode].Add(time, material.GetFloat(ShaderSlotMaterial_f_Mode));
                }
                break;
			// 23 reads, the same count as case 175. It drops Metallic and MetallicGlossMap and
			// adds SpecColor and SpecGlossMap, giving 9 textures, 3 colors and 11 floats.
			case 176:// "Standard (Specular setup)" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Parallax].Add(time, material.GetFloat(ShaderSlotMaterial_f_Parallax));
					objData.refs[SlotMaterial_t_ParallaxMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_ParallaxMap));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.floats[SlotMaterial_f_SrcBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_SrcBlend));
					objData.floats[SlotMaterial_f_DstBlend].Add(time, material.GetFloat(ShaderSlotMaterial_f_DstBlend));
					objData.floats[SlotMaterial_f_ZWrite].Add(time, material.GetFloat(ShaderSlotMaterial_f_ZWrite));
					objData.floats[SlotMaterial_f_Glossiness].Add(time, material.GetFloat(ShaderSlotMaterial_f_Glossiness));
					objData.floats[SlotMaterial_f_BumpScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_BumpScale));
					objData.floats[SlotMaterial_f_OcclusionStrength].Add(time, material.GetFloat(ShaderSlotMaterial_f_OcclusionStrength));
					objData.refs[SlotMaterial_t_OcclusionMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_OcclusionMap));
					objData.colors[SlotMaterial_c_EmissionColor].Add(time, material.GetColor(ShaderSlotMaterial_c_EmissionColor));
					objData.refs[SlotMaterial_t_EmissionMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_EmissionMap));
					objData.refs[SlotMaterial_t_DetailMask].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailMask));
					objData.refs[SlotMaterial_t_DetailAlbedoMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailAlbedoMap));
					objData.floats[SlotMaterial_f_DetailNormalMapScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_DetailNormalMapScale));
					objData.refs[SlotMaterial_t_DetailNormalMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailNormalMap));
					objData.floats[SlotMaterial_f_UVSec].Add(time, material.GetFloat(ShaderSlotMaterial_f_UVSec));
					objData.floats[SlotMaterial_f_Mode].Add(time, material.GetFloat(ShaderSlotMaterial_f_Mode));
					objData.refs[SlotMaterial_t_SpecGlossMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_SpecGlossMap));
                }
                break;
			// No MainTex. The reads are the TexA and TexB textures and the float slot
			// SlotMaterial_f_value, which is distinct from SlotMaterial_fValue in case 88.
			case 177:// "src: \"file:///Program Files (x86)/Unity/Editor/Data//Resources/ScriptTemplates/30-Surface-StandardSurfaceShader-NewSurfaceShader.cs.txt\"" Removing
                {
					objData.refs[SlotMaterial_t_TexA].Add(time, material.GetTexture(ShaderSlotMaterial_t_TexA));
					objData.refs[SlotMaterial_t_TexB].Add(time, material.GetTexture(ShaderSlotMaterial_t_TexB));
					objData.floats[SlotMaterial_f_value].Add(time, material.GetFloat(ShaderSlotMaterial_f_value));
                }
                break;
			// MainTex plus three floats: Texel, Level and Scale. Scale is a different slot from
			// ScaleX and ScaleY.
			case 178: // "FX/SUPER BRIGHT (SOFT)" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_Texel].Add(time, material.GetFloat(ShaderSlotMaterial_f_Texel));
					objData.floats[SlotMaterial_f_Level].Add(time, material.GetFloat(ShaderSlotMaterial_f_Level));
					objData.floats[SlotMaterial_f_Scale].Add(time, material.GetFloat(ShaderSlotMaterial_f_Scale));
                }
                break;
			// MainTex and the Level float, which is the same entry that case 178 writes.
			case 179: // "FX/STRANGE PLAYER LIGHT BLUE" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_Level].Add(time, material.GetFloat(ShaderSlotMaterial_f_Level));
                }
                break;
			// MainTex only.
			case 180:// "FX/GLOW/SINGLE COLOR/DISCO" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// A single read, the Color tint, and no texture.
			case 181: // "Toon Color" Removing
                {
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
			// One MainTex read.
			case 182: // "FX/AURA/LIGHT/MAIN GLOW" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// MainTex and BumpMap.
			case 183: // "FX/SIN GLOW" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
                }
                break;
			// Three reads: MainTex, BumpMap and Shininess. Case 185 reads the same three.
			case 184: // "FX/SIN GLOW 2" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
                }
                break;
			// Same three reads as case 184.
			case 185: // "FX/SIN GLOW 2 ALPHA" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
                }
                break;
			// MainTex only.
			case 186:// "FX/ANIMATING GLOWING PICTURES" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// A single MainTex sample.
			case 187:// "FX/BACK/2D BEHIDN" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// MainTex alone.
			case 188: //"FX/BLUE ALPHALACE HAND 1" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// MainTex and EmisColor, matching case 161.
			case 189: // "FX/WAVY/ANIMATING/GLOWING" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_EmisColor].Add(time, material.GetColor(ShaderSlotMaterial_c_EmisColor));
                }
                break;
			// MainTex only.
			case 190: // "FX/WAVY/ANIMATING/GLOWING/NOLIGH" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// One MainTex read.
			case 191:// "FX/WAVY/ANIMATING/GLOWING/NOLIGH2" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// Only the six face textures, Front, Back, Left, Right, Up and Down, with no tint or
			// exposure values.
			case 192: // "Billboard - Ultimate SkyBox" Ignoring
                {
					objData.refs[SlotMaterial_t_FrontTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_FrontTex));
					objData.refs[SlotMaterial_t_BackTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_BackTex));
					objData.refs[SlotMaterial_t_LeftTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_LeftTex));
					objData.refs[SlotMaterial_t_RightTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_RightTex));
					objData.refs[SlotMaterial_t_UpTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_UpTex));
					objData.refs[SlotMaterial_t_DownTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DownTex));
                }
                break;
			// MainTex only.
			case 193: // "Decal/Create Intex Blend Unlit Decal" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// A single MainTex read.
			case 194: // "Decal/Create Intex Alpha Unlit Decal" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// Ten reads: 3 textures (MainTex, BumpMap, DetailTex), 3 colors (Color, SpecColor,
			// HueVariation) and 4 floats (Shininess, Cutoff, Cull, WindQuality).
			case 195: // "Decal/Create Intex Bump Specular Decal" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.floats[SlotMaterial_f_Cull].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cull));
					objData.colors[SlotMaterial_c_HueVariation].Add(time, material.GetColor(ShaderSlotMaterial_c_HueVariation));
					objData.refs[SlotMaterial_t_DetailTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailTex));
					objData.floats[SlotMaterial_f_WindQuality].Add(time, material.GetFloat(ShaderSlotMaterial_f_WindQuality));
                }
                break;
			// Eight reads. This is case 195's list without Cull and DetailTex.
			case 196: // "Decal/Unlit Bump Spec Decal" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.colors[SlotMaterial_c_HueVariation].Add(time, material.GetColor(ShaderSlotMaterial_c_HueVariation));
					objData.floats[SlotMaterial_f_WindQuality].Add(time, material.GetFloat(ShaderSlotMaterial_f_WindQuality));
                }
                break;
			// Seven reads: MainTex, Color, BaseLight, AO, the TreeInstanceColor and
			// TreeInstanceScale vectors, and SquashAmount. Case 198 is identical.
			case 197: // "Hidden/Nature/Tree Creator Bark Rendertex" Not necessary to replay
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_BaseLight].Add(time, material.GetFloat(ShaderSlotMaterial_f_BaseLight));
					objData.floats[SlotMaterial_f_AO].Add(time, material.GetFloat(ShaderSlotMaterial_f_AO));
					// Both tree-instance values are read with GetVector, so they go to vec4s even
					// though one of them is named as a color.
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
                }
                break;
			// Same seven reads as case 197.
			case 198: //"Hidden/Nature/Tree Creator Bark Rendertex" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_BaseLight].Add(time, material.GetFloat(ShaderSlotMaterial_f_BaseLight));
					objData.floats[SlotMaterial_f_AO].Add(time, material.GetFloat(ShaderSlotMaterial_f_AO));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
                }
                break;
			// Nine reads: case 197's list with Cutoff after Color and the Occlusion float at the
			// end.
			case 199: //"Hidden/Nature/Tree Creator Bark Rendertex" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.floats[SlotMaterial_f_BaseLight].Add(time, material.GetFloat(ShaderSlotMaterial_f_BaseLight));
					objData.floats[SlotMaterial_f_AO].Add(time, material.GetFloat(ShaderSlotMaterial_f_AO));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
					objData.floats[SlotMaterial_f_Occlusion].Add(time, material.GetFloat(ShaderSlotMaterial_f_Occlusion));
                }
                break;
			// Ten reads: case 199's list followed by HalfOverCutoff.
			case 200: // "Hidden/Nature/Tree Creator Bark Rendertex" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.floats[SlotMaterial_f_BaseLight].Add(time, material.GetFloat(ShaderSlotMaterial_f_BaseLight));
					objData.floats[SlotMaterial_f_AO].Add(time, material.GetFloat(ShaderSlotMaterial_f_AO));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
					objData.floats[SlotMaterial_f_Occlusion].Add(time, material.GetFloat(ShaderSlotMaterial_f_Occlusion));
					objData.floats[SlotMaterial_f_HalfOverCutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_HalfOverCutoff));
                }
                break;
			// Nine reads: MainTex, BumpMap, Color, SpecColor, Shininess, the two tree-instance
			// vectors, SquashAmount and GlossMap.
			case 201: // "Nature/Tree Soft Occlusion Bark" Not necessary to replay
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
					objData.refs[SlotMaterial_t_GlossMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_GlossMap));
                }
                break;
			// Eight reads: MainTex, Color, SpecColor, the two tree-instance vectors, SquashAmount,
			// BumpSpecMap and TranslucencyMap.
			case 202:
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
					objData.refs[SlotMaterial_t_BumpSpecMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpSpecMap));
					objData.refs[SlotMaterial_t_TranslucencyMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_TranslucencyMap));
                }
                break;
			// Four reads: MainTex, SpecColor, BumpSpecMap and TranslucencyMap. There is no tint
			// Color and no tree-instance vector.
			case 203: // "Hidden/Nature/Tree Soft Occlusion Leaves Rendertex" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.refs[SlotMaterial_t_BumpSpecMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpSpecMap));
					objData.refs[SlotMaterial_t_TranslucencyMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_TranslucencyMap));
                }
                break;
			// Eleven reads: 5 textures, Color, 3 floats (Shininess, Cutoff, SquashAmount) and the
			// two tree-instance vectors.
			case 204: // "Hidden/Nature/Tree Soft Occlusion Leaves" Not necessary to replay
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.refs[SlotMaterial_t_BumpMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpMap));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
					objData.refs[SlotMaterial_t_GlossMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_GlossMap));
					objData.refs[SlotMaterial_t_TranslucencyMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_TranslucencyMap));
					// ShadowOffset is read with GetTexture into refs. Case 207 reads
					// ShadowOffsetScale with GetFloat, and the two are separate slots.
					objData.refs[SlotMaterial_t_ShadowOffset].Add(time, material.GetTexture(ShaderSlotMaterial_t_ShadowOffset));
                }
                break;
			// Nine reads: MainTex, Color, Cutoff, the two tree-instance vectors, SquashAmount,
			// TranslucencyColor, TranslucencyViewDependency and ShadowStrength.
			case 205: // "Hidden/Nature/Tree Soft Occlusion Leaves Rendertex" Not necessary to replay
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
					objData.colors[SlotMaterial_c_TranslucencyColor].Add(time, material.GetColor(ShaderSlotMaterial_c_TranslucencyColor));
					objData.floats[SlotMaterial_f_TranslucencyViewDependency].Add(time, material.GetFloat(ShaderSlotMaterial_f_TranslucencyViewDependency));
					objData.floats[SlotMaterial_f_ShadowStrength].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShadowStrength));
                }
                break;
			// Ten reads: case 205's list with the ShadowTex texture added after Color.
			case 206: // "Hidden/Nature/Tree Soft Occlusion Leaves Rendertex" Not necessary to replay
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_ShadowTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_ShadowTex));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
					objData.colors[SlotMaterial_c_TranslucencyColor].Add(time, material.GetColor(ShaderSlotMaterial_c_TranslucencyColor));
					objData.floats[SlotMaterial_f_TranslucencyViewDependency].Add(time, material.GetFloat(ShaderSlotMaterial_f_TranslucencyViewDependency));
					objData.floats[SlotMaterial_f_ShadowStrength].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShadowStrength));
                }
                break;
			// Thirteen reads: 4 textures (MainTex, ShadowTex, BumpSpecMap, TranslucencyMap), 2
			// colors, 2 vectors and 5 floats ending with ShadowOffsetScale.
			case 207:// "Transparent/Cutout/Hidden/Nature/Tree Soft Occlusion Leaves Rendertex" Not necessary to replay
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_ShadowTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_ShadowTex));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.vec4s[SlotMaterial_v_TreeInstanceColor].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceColor));
					objData.vec4s[SlotMaterial_v_TreeInstanceScale].Add(time, material.GetVector(ShaderSlotMaterial_v_TreeInstanceScale));
					objData.floats[SlotMaterial_f_SquashAmount].Add(time, material.GetFloat(ShaderSlotMaterial_f_SquashAmount));
					objData.refs[SlotMaterial_t_BumpSpecMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpSpecMap));
					objData.refs[SlotMaterial_t_TranslucencyMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_TranslucencyMap));
					objData.colors[SlotMaterial_c_TranslucencyColor].Add(time, material.GetColor(ShaderSlotMaterial_c_TranslucencyColor));
					objData.floats[SlotMaterial_f_TranslucencyViewDependency].Add(time, material.GetFloat(ShaderSlotMaterial_f_TranslucencyViewDependency));
					objData.floats[SlotMaterial_f_ShadowStrength].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShadowStrength));
					objData.floats[SlotMaterial_f_ShadowOffsetScale].Add(time, material.GetFloat(ShaderSlotMaterial_f_ShadowOffsetScale));
                }
                break;
			// Seven reads: MainTex, Cutoff, HalfOverCutoff, BumpSpecMap, TranslucencyMap,
			// TranslucencyColor and TranslucencyViewDependency. There is no tree-instance vector.
			case 208:// "Hidden/Nature/Tree Soft Occlusion Leaves Rendertex" Not necessary to replay
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.floats[SlotMaterial_f_HalfOverCutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_HalfOverCutoff));
					objData.refs[SlotMaterial_t_BumpSpecMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_BumpSpecMap));
					objData.refs[SlotMaterial_t_TranslucencyMap].Add(time, material.GetTexture(ShaderSlotMaterial_t_TranslucencyMap));
					objData.colors[SlotMaterial_c_TranslucencyColor].Add(time, material.GetColor(ShaderSlotMaterial_c_TranslucencyColor));
					objData.floats[SlotMaterial_f_TranslucencyViewDependency].Add(time, material.GetFloat(ShaderSlotMaterial_f_TranslucencyViewDependency));
                }
                break;
			// MainTex only.
			case 209: // "Hidden/Terrain/Occlusion" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// Four reads: MainTex, Cutoff, the WavingTint color and the WaveAndDistance vector.
			// Case 211 is identical.
			case 210: //"Hidden/TerrainEngine/Details/BillboardWavingDoublePass" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.colors[SlotMaterial_c_WavingTint].Add(time, material.GetColor(ShaderSlotMaterial_c_WavingTint));
					objData.vec4s[SlotMaterial_v_WaveAndDistance].Add(time, material.GetVector(ShaderSlotMaterial_v_WaveAndDistance));
                }
                break;
			// Same four reads as case 210.
			case 211: // "Hidden/TerrainEngine/Details/Vertexlit"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
					objData.colors[SlotMaterial_c_WavingTint].Add(time, material.GetColor(ShaderSlotMaterial_c_WavingTint));
					objData.vec4s[SlotMaterial_v_WaveAndDistance].Add(time, material.GetVector(ShaderSlotMaterial_v_WaveAndDistance));
                }
                break;
			// Nine textures and no MainTex: Control, then Splat3 down to Splat0, then Normal3 down
			// to Normal0. The descending order only changes the sequence of Add calls, not which
			// entries are filled.
			case 212: // "Hidden/TerrainEngine/Splatmap/Diffuse-AddPass" Removing
                {
					objData.refs[SlotMaterial_t_Control].Add(time, material.GetTexture(ShaderSlotMaterial_t_Control));
					objData.refs[SlotMaterial_t_Splat3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat3));
					objData.refs[SlotMaterial_t_Splat2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat2));
					objData.refs[SlotMaterial_t_Splat1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat1));
					objData.refs[SlotMaterial_t_Splat0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat0));
					objData.refs[SlotMaterial_t_Normal3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal3));
					objData.refs[SlotMaterial_t_Normal2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal2));
					objData.refs[SlotMaterial_t_Normal1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal1));
					objData.refs[SlotMaterial_t_Normal0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal0));
                }
                break;
			// Eleven reads: MainTex and Color, followed by the same nine terrain textures as case
			// 212.
			case 213: // "Hidden/TerrainEngine/Splatmap/Diffuse-Base" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Control].Add(time, material.GetTexture(ShaderSlotMaterial_t_Control));
					objData.refs[SlotMaterial_t_Splat3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat3));
					objData.refs[SlotMaterial_t_Splat2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat2));
					objData.refs[SlotMaterial_t_Splat1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat1));
					objData.refs[SlotMaterial_t_Splat0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat0));
					objData.refs[SlotMaterial_t_Normal3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal3));
					objData.refs[SlotMaterial_t_Normal2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal2));
					objData.refs[SlotMaterial_t_Normal1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal1));
					objData.refs[SlotMaterial_t_Normal0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal0));
                }
                break;
			// Eleven reads: SpecColor and Shininess, then the nine terrain textures. There is no
			// MainTex and no Color.
			case 214: // "Hidden/TerrainEngine/Splatmap/Specular-AddPass" Removing
                {
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.refs[SlotMaterial_t_Control].Add(time, material.GetTexture(ShaderSlotMaterial_t_Control));
					objData.refs[SlotMaterial_t_Splat3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat3));
					objData.refs[SlotMaterial_t_Splat2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat2));
					objData.refs[SlotMaterial_t_Splat1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat1));
					objData.refs[SlotMaterial_t_Splat0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat0));
					objData.refs[SlotMaterial_t_Normal3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal3));
					objData.refs[SlotMaterial_t_Normal2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal2));
					objData.refs[SlotMaterial_t_Normal1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal1));
					objData.refs[SlotMaterial_t_Normal0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal0));
                }
                break;
			// Four reads: MainTex, Color, SpecColor and Shininess.
			case 215: // "Hidden/TerrainEngine/Splatmap/Specular-Base" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
                }
                break;
			// Thirteen reads: case 215's four followed by the nine terrain textures.
			case 216: // "Hidden/TerrainEngine/Splatmap/Specular-BaseGen" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.colors[SlotMaterial_c_SpecColor].Add(time, material.GetColor(ShaderSlotMaterial_c_SpecColor));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.refs[SlotMaterial_t_Control].Add(time, material.GetTexture(ShaderSlotMaterial_t_Control));
					objData.refs[SlotMaterial_t_Splat3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat3));
					objData.refs[SlotMaterial_t_Splat2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat2));
					objData.refs[SlotMaterial_t_Splat1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat1));
					objData.refs[SlotMaterial_t_Splat0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat0));
					objData.refs[SlotMaterial_t_Normal3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal3));
					objData.refs[SlotMaterial_t_Normal2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal2));
					objData.refs[SlotMaterial_t_Normal1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal1));
					objData.refs[SlotMaterial_t_Normal0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal0));
                }
                break;

			// Seventeen reads: the nine terrain textures, then Metallic0 to Metallic3 and
			// Smoothness0 to Smoothness3 as floats.
			case 217: // "Hidden/TerrainEngine/Splatmap/Standard-AddPass" Removing
                {
					objData.refs[SlotMaterial_t_Control].Add(time, material.GetTexture(ShaderSlotMaterial_t_Control));
					objData.refs[SlotMaterial_t_Splat3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat3));
					objData.refs[SlotMaterial_t_Splat2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat2));
					objData.refs[SlotMaterial_t_Splat1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat1));
					objData.refs[SlotMaterial_t_Splat0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat0));
					objData.refs[SlotMaterial_t_Normal3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal3));
					objData.refs[SlotMaterial_t_Normal2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal2));
					objData.refs[SlotMaterial_t_Normal1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal1));
					objData.refs[SlotMaterial_t_Normal0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal0));
					objData.floats[SlotMaterial_f_Metallic0].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic0));
					objData.floats[SlotMaterial_f_Metallic1].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic1));
					objData.floats[SlotMaterial_f_Metallic2].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic2));
					objData.floats[SlotMaterial_f_Metallic3].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic3));
					objData.floats[SlotMaterial_f_Smoothness0].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness0));
					objData.floats[SlotMaterial_f_Smoothness1].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness1));
					objData.floats[SlotMaterial_f_Smoothness2].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness2));
					objData.floats[SlotMaterial_f_Smoothness3].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness3));
                }
                break;
			// Three reads: MainTex, Color and MetallicTex. Only this case writes MetallicTex.
			case 218: // "Hidden/TerrainEngine/Splatmap/Standard-BaseGen" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_MetallicTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MetallicTex));
                }
                break;
			// Nineteen reads: MainTex and Color, followed by everything case 217 reads, in the
			// same order.
			case 219: //"Hidden/TerrainEngine/Splatmap/Standard-Base" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.refs[SlotMaterial_t_Control].Add(time, material.GetTexture(ShaderSlotMaterial_t_Control));
					objData.refs[SlotMaterial_t_Splat3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat3));
					objData.refs[SlotMaterial_t_Splat2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat2));
					objData.refs[SlotMaterial_t_Splat1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat1));
					objData.refs[SlotMaterial_t_Splat0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Splat0));
					objData.refs[SlotMaterial_t_Normal3].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal3));
					objData.refs[SlotMaterial_t_Normal2].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal2));
					objData.refs[SlotMaterial_t_Normal1].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal1));
					objData.refs[SlotMaterial_t_Normal0].Add(time, material.GetTexture(ShaderSlotMaterial_t_Normal0));
					objData.floats[SlotMaterial_f_Metallic0].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic0));
					objData.floats[SlotMaterial_f_Metallic1].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic1));
					objData.floats[SlotMaterial_f_Metallic2].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic2));
					objData.floats[SlotMaterial_f_Metallic3].Add(time, material.GetFloat(ShaderSlotMaterial_f_Metallic3));
					objData.floats[SlotMaterial_f_Smoothness0].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness0));
					objData.floats[SlotMaterial_f_Smoothness1].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness1));
					objData.floats[SlotMaterial_f_Smoothness2].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness2));
					objData.floats[SlotMaterial_f_Smoothness3].Add(time, material.GetFloat(ShaderSlotMaterial_f_Smoothness3));
                }
                break;
			// MainTex only.
			case 220: // "Hidden/VectorArt/UI/Shape"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// Nine reads: MainTex, Color, the six stencil and ColorMask floats, and
			// UseUIAlphaClip. Cases 222, 229 and 231 read the same nine.
			case 221: //"UI/Cutoff OutlineMinky"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
                }
                break;
			// Same nine reads as case 221.
			case 222: // "UI/Cutoff Whitekid"
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
                }
                break;
			// Twelve reads: case 221's nine, plus Shininess before UseUIAlphaClip, then the
			// Specular color and the MainBump texture. Specular is a different slot from SpecColor
			// and SpecularColor.
			case 223: // "Unlit/Bumped Specular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
					objData.colors[SlotMaterial_c_Specular].Add(time, material.GetColor(ShaderSlotMaterial_c_Specular));
					objData.refs[SlotMaterial_t_MainBump].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainBump));
                }
                break;
			// Fifteen reads: 4 textures (MainTex, DetailTex, MainBump, DetailBump), 2 colors
			// (Color, Specular) and 9 floats, ending with Strength.
			case 224: // "Unlit/Detail Bump Specular" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
					objData.refs[SlotMaterial_t_DetailTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailTex));
					objData.colors[SlotMaterial_c_Specular].Add(time, material.GetColor(ShaderSlotMaterial_c_Specular));
					objData.refs[SlotMaterial_t_MainBump].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainBump));
					objData.refs[SlotMaterial_t_DetailBump].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailBump));
					objData.floats[SlotMaterial_f_Strength].Add(time, material.GetFloat(ShaderSlotMaterial_f_Strength));
                }
                break;
			// Fourteen reads: MainTex, Mask and MainBump as textures, Color and Specular as
			// colors, and nine floats ending with Focus.
			case 225:// "Unlit/DetailXBumpSpecOffsetmask" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
					objData.refs[SlotMaterial_t_Mask].Add(time, material.GetTexture(ShaderSlotMaterial_t_Mask));
					objData.colors[SlotMaterial_c_Specular].Add(time, material.GetColor(ShaderSlotMaterial_c_Specular));
					objData.refs[SlotMaterial_t_MainBump].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainBump));
					objData.floats[SlotMaterial_f_Focus].Add(time, material.GetFloat(ShaderSlotMaterial_f_Focus));
                }
                break;
			// Seventeen reads: six textures (MainTex, Mask, DetailMask, DetailTex, MainBump,
			// DetailBump), two colors and nine floats ending with Focus.
			case 226: // "Unlit/DetailXBumpSpecOffsetmaskMain" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_Shininess].Add(time, material.GetFloat(ShaderSlotMaterial_f_Shininess));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
					objData.refs[SlotMaterial_t_Mask].Add(time, material.GetTexture(ShaderSlotMaterial_t_Mask));
					objData.refs[SlotMaterial_t_DetailMask].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailMask));
					objData.refs[SlotMaterial_t_DetailTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailTex));
					objData.colors[SlotMaterial_c_Specular].Add(time, material.GetColor(ShaderSlotMaterial_c_Specular));
					objData.refs[SlotMaterial_t_MainBump].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainBump));
					objData.refs[SlotMaterial_t_DetailBump].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailBump));
					objData.floats[SlotMaterial_f_Focus].Add(time, material.GetFloat(ShaderSlotMaterial_f_Focus));
                }
                break;
			// Ten reads: case 221's nine plus the Specular color. There is no Shininess and no
			// bump texture.
			case 227: // "Unlit/DetailXBumpSpecOffsetmask_NoClip" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
					objData.colors[SlotMaterial_c_Specular].Add(time, material.GetColor(ShaderSlotMaterial_c_Specular));
                }
                break;
			// Eleven reads: case 221's nine plus DetailTex and Strength. Case 230 is identical.
			case 228: // "Unlit/DetailXBumpSpecOffsetmaskX12Main" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
					objData.refs[SlotMaterial_t_DetailTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailTex));
					objData.floats[SlotMaterial_f_Strength].Add(time, material.GetFloat(ShaderSlotMaterial_f_Strength));
                }
                break;
			// The same nine reads as case 221.
			case 229: // "Unlit/DetailXBumpSpecOffsetmasksp" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
                }
                break;
			// Same eleven reads as case 228.
			case 230: // "Unlit/DetailXBumpSpecOffsetmaskX1a_lowLev" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
					objData.refs[SlotMaterial_t_DetailTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_DetailTex));
					objData.floats[SlotMaterial_f_Strength].Add(time, material.GetFloat(ShaderSlotMaterial_f_Strength));
                }
                break;
			// Nine reads, identical to case 221.
			case 231: // "Unlit/DetailXBumpSpecOffsetmaskXb1" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
					objData.floats[SlotMaterial_f_StencilComp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilComp));
					objData.floats[SlotMaterial_f_Stencil].Add(time, material.GetFloat(ShaderSlotMaterial_f_Stencil));
					objData.floats[SlotMaterial_f_StencilOp].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilOp));
					objData.floats[SlotMaterial_f_StencilWriteMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilWriteMask));
					objData.floats[SlotMaterial_f_StencilReadMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_StencilReadMask));
					objData.floats[SlotMaterial_f_ColorMask].Add(time, material.GetFloat(ShaderSlotMaterial_f_ColorMask));
					objData.floats[SlotMaterial_f_UseUIAlphaClip].Add(time, material.GetFloat(ShaderSlotMaterial_f_UseUIAlphaClip));
                }
                break;
			// MainTex only.
			case 232: // "Unlit/Texture" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
			// MainTex and the Cutoff float.
			case 233: //"Unlit/Transparent Cutout Cull Off" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
					objData.floats[SlotMaterial_f_Cutoff].Add(time, material.GetFloat(ShaderSlotMaterial_f_Cutoff));
                }
                break;
			// A single read, the Color tint, and no texture.
			case 234: // "Unlit/Transparent Vertex Colored" Removing
                { 
					objData.colors[SlotMaterial_c_Color].Add(time, material.GetColor(ShaderSlotMaterial_c_Color));
                }
                break;
			// Only MainTex is recorded. This is the highest id handled; any larger shaderID skips
			// the switch entirely.
			case 235: //"Unlit/Transparent" Removing
                {
					objData.refs[SlotMaterial_t_MainTex].Add(time, material.GetTexture(ShaderSlotMaterial_t_MainTex));
                }
                break;
        }
    }
}
