/*
 * Replays recorded material state onto a live Material. For a given playback time and shader ID,
 * SetState_Material picks the fixed list of shader properties tied to that ID and writes each one
 * from the object's recorded tracks. Floats, colors and vectors come from objData.floats,
 * objData.colors and objData.vec4s through GetInterpolated(time). Textures come from objData.refs
 * through Get(time) and are then turned into a texture by ReplaySystem.GetTexture.
 * ShaderSlotMaterial_ constants serve as the material property keys and SlotMaterial_ constants as
 * indexes into the track collections, and the method itself keeps nothing between calls.
 */
using UnityEngine;

public partial class ReplayShaderInfo
{

    /// <summary>
    /// Only shaderID picks the branch; material and objData are first touched inside a matching
    /// case. The labels run from 0 to 235 with no default, so any other ID, negative or above 235,
    /// leaves the switch without reading a track or writing a property, and no error is raised. One
    /// time value feeds every read in a call, so the properties written together all describe the
    /// same instant of the recording. A property a case does not name keeps whatever value the
    /// material already had, including values left by an earlier call made under a different ID.
    /// </summary>
    public static void SetState_Material(float time, int shaderID, Material material, ReplayableObject objData)
    {
        // Each case is a separate property list ending in break, with no fall-through. Editing one
        // ID's list never changes another's, even where two lists are word for word the same
        // today. For a null material or null objData, an ID whose case writes something fails with
        // a NullReferenceException on the first statement. An empty case, or an ID with no case,
        // returns without noticing either null.
        switch (shaderID)
        {
            // ID 0 uses two kinds of read. The single float, BumpAmt, goes through
            // GetInterpolated. Each of the two textures is resolved in two steps: first the ref
            // track's Get(time), then ReplaySystem.GetTexture on that result. For this ID objData
            // must hold a float track at SlotMaterial_f_BumpAmt and ref tracks at
            // SlotMaterial_t_MainTex and SlotMaterial_t_BumpMap, because indexing is done without
            // any check.
            case 0:
                // The track lookup inside the argument runs before SetFloat. If the lookup throws,
                // the material keeps its previous BumpAmt and nothing later in this case runs.
                material.SetFloat(ShaderSlotMaterial_f_BumpAmt, objData.floats[SlotMaterial_f_BumpAmt].GetInterpolated(time));
                // Textures are read with Get, not GetInterpolated, so the replay does no blending
                // of references here. Whatever Get returns for this time is handed unchanged to
                // ReplaySystem.GetTexture, and the texture that call returns is the one bound to
                // MainTex.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                // BumpAmt and MainTex have already been written by the time this lookup runs. If
                // it fails, the material is left partly updated for this time, with new values in
                // front of the failure and old values after it.
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                break;
            // ID 1 has the smallest non-empty shape: a single ref read and a single SetTexture on
            // MainTex. IDs 10, 14, 15, 21, 22, 23, 29, 30, 40, 47, 48, 50, 52, 55, 59, 61, 64, 65,
            // 69, 70, 71, 79, 80, 82, 83, 84, 89, 92, 97, 103 to 106, 114, 129, 180, 182, 186,
            // 187, 188, 190, 191, 193, 194, 209, 220, 232 and 235 have exactly the same one-line
            // body. For all of them, objData needs only the ref track at SlotMaterial_t_MainTex.
            case 1:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            // ID 2 binds three textures and writes no numeric values, so only objData.refs is read
            // and ReplaySystem.GetTexture is called three times per call. ID 42 writes the same
            // three properties in the same order: MainTex, GrainTex, ScratchTex.
            case 2:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_GrainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_GrainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_ScratchTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ScratchTex].Get(time)));
                break;
            // ID 3 places a color read between two texture reads. Each write targets a different
            // property, so the order does not change the final material. It does decide what has
            // already been written if a later lookup fails. ID 35 starts with these same three
            // writes and then adds OutlineColor and the float Outline.
            case 3:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                // Color tracks use GetInterpolated like floats, so at a time between recorded
                // points the material gets whatever color value the track computes for that time,
                // while the two textures around it come from Get.
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ToonShade, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ToonShade].Get(time)));
                break;
            // ID 4 binds MainTex plus TapMedium, TapLow and TapHigh. ID 36 shares MainTex and
            // TapMedium but replaces the last two with TapLowBackground and TapLowForeground. The
            // two IDs therefore need different ref slots filled: SlotMaterial_t_TapLow and
            // SlotMaterial_t_TapHigh here, the two background and foreground slots there.
            case 4:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TapMedium, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TapMedium].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TapLow, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TapLow].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TapHigh, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TapHigh].Get(time)));
                break;
            // ID 5 writes one texture, one color and seven floats. The last six floats,
            // StencilComp, Stencil, StencilOp, StencilWriteMask, StencilReadMask and ColorMask,
            // form a block that appears unchanged and in this order in IDs 13, 43, 44, 46, 77 and
            // 221 to 231. A change to how that block is recorded or read affects all of those IDs
            // together.
            case 5:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                // DiffusePower sits between the color and the stencil block, and no other case
                // here writes it. Its float track at SlotMaterial_f_DiffusePower needs to exist
                // only for objects replayed under ID 5.
                material.SetFloat(ShaderSlotMaterial_f_DiffusePower, objData.floats[SlotMaterial_f_DiffusePower].GetInterpolated(time));
                // The stencil values travel through float tracks and GetInterpolated like any
                // visual value. The code does no rounding or clamping, so the material receives
                // exactly the float the track yields at time.
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                break;
            // ID 6 writes a single property, Color, and reads only objData.colors. No ref track is
            // read, so ReplaySystem.GetTexture is never called and MainTex keeps its earlier
            // binding. IDs 181 and 234 have the same one-line body.
            case 6:
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            // ID 7 pairs MainTex with EdgeTex. A call costs two ref reads and two GetTexture calls
            // and no numeric reads. EdgeTex appears under no other ID, so SlotMaterial_t_EdgeTex
            // matters only here.
            case 7:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_EdgeTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_EdgeTex].Get(time)));
                break;
            // ID 8 binds MainTex, ColorBuffer and Skybox. Some other IDs use a subset of this
            // list: ID 85 binds MainTex and Skybox, and IDs 86 and 94 bind MainTex and
            // ColorBuffer. A material moved from ID 8 to one of those keeps whichever of the three
            // bindings the new ID no longer writes.
            case 8:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_ColorBuffer, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ColorBuffer].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Skybox, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Skybox].Get(time)));
                break;
            // ID 9 binds four textures and no numbers: MainTex, RgbTex, ZCurve and RgbDepthTex.
            // RgbTex also appears in ID 41, which binds only MainTex and RgbTex. ZCurve is a
            // different constant from the Curve texture bound by ID 78.
            case 9:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RgbTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RgbTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_ZCurve, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ZCurve].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RgbDepthTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RgbDepthTex].Get(time)));
                break;
            // ID 10 has the same one-texture body as ID 1. Because it is a separate case, an edit
            // here changes only ID 10.
            case 10:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            // ID 11 writes 46 properties: 5 textures (MainTex, BumpMap, FaceTex, OutlineTex,
            // Cube), 1 vector, 6 colors and 34 floats, each read from its own track at the same
            // time. Much of its list matches IDs 13, 34 and 77. Unlike them, it writes SpecColor,
            // FaceShininess and OutlineShininess, and it writes no stencil block, no LightAngle
            // through Ambient lighting values, no underlay group and no mask values.
            case 11:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_FaceTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FaceTex].Get(time)));
                // FaceUVSpeedX and FaceUVSpeedY are two separate floats, each with its own track,
                // not one vector. A recording that stores only one of them still needs a track at
                // both slots.
                material.SetFloat(ShaderSlotMaterial_f_FaceUVSpeedX, objData.floats[SlotMaterial_f_FaceUVSpeedX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceUVSpeedY, objData.floats[SlotMaterial_f_FaceUVSpeedY].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_FaceColor, objData.colors[SlotMaterial_c_FaceColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceDilate, objData.floats[SlotMaterial_f_FaceDilate].GetInterpolated(time));
                // OutlineColor comes from colors and OutlineTex, on the next line, from refs. The
                // two outline inputs therefore live in different collections, and the texture
                // follows Get while the color follows GetInterpolated.
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_OutlineTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_OutlineTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_OutlineUVSpeedX, objData.floats[SlotMaterial_f_OutlineUVSpeedX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineUVSpeedY, objData.floats[SlotMaterial_f_OutlineUVSpeedY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineSoftness, objData.floats[SlotMaterial_f_OutlineSoftness].GetInterpolated(time));
                // The five Bevel floats are read one after another from five independent tracks.
                // Nothing here ties them together, so each reflects only its own recorded values.
                material.SetFloat(ShaderSlotMaterial_f_Bevel, objData.floats[SlotMaterial_f_Bevel].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelOffset, objData.floats[SlotMaterial_f_BevelOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelWidth, objData.floats[SlotMaterial_f_BevelWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelClamp, objData.floats[SlotMaterial_f_BevelClamp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelRoundness, objData.floats[SlotMaterial_f_BevelRoundness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpOutline, objData.floats[SlotMaterial_f_BumpOutline].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpFace, objData.floats[SlotMaterial_f_BumpFace].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectFaceColor, objData.colors[SlotMaterial_c_ReflectFaceColor].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectOutlineColor, objData.colors[SlotMaterial_c_ReflectOutlineColor].GetInterpolated(time));
                // Cube is bound through the same ReplaySystem.GetTexture path as 2D textures.
                // Nothing in this method checks the kind of texture returned before SetTexture.
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                // EnvMatrixRotation is the only vector ID 11 writes. Because it goes through
                // SetVector, its track must be in objData.vec4s at
                // SlotMaterial_v_EnvMatrixRotation, not in floats or colors.
                material.SetVector(ShaderSlotMaterial_v_EnvMatrixRotation, objData.vec4s[SlotMaterial_v_EnvMatrixRotation].GetInterpolated(time));
                // SpecColor, FaceShininess and OutlineShininess are written here and under none of
                // IDs 13, 34 or 77. A material switched from ID 11 to one of those keeps the last
                // values set here.
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceShininess, objData.floats[SlotMaterial_f_FaceShininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineShininess, objData.floats[SlotMaterial_f_OutlineShininess].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_GlowColor, objData.colors[SlotMaterial_c_GlowColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOffset, objData.floats[SlotMaterial_f_GlowOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowInner, objData.floats[SlotMaterial_f_GlowInner].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOuter, objData.floats[SlotMaterial_f_GlowOuter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowPower, objData.floats[SlotMaterial_f_GlowPower].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightNormal, objData.floats[SlotMaterial_f_WeightNormal].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightBold, objData.floats[SlotMaterial_f_WeightBold].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShaderFlags, objData.floats[SlotMaterial_f_ShaderFlags].GetInterpolated(time));
                // ScaleRatioA, ScaleRatioB and ScaleRatioC come from three independent tracks.
                // Nothing here recomputes them from FaceDilate, OutlineWidth or the glow values,
                // so the material gets exactly what was recorded even when those inputs change
                // between frames.
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioA, objData.floats[SlotMaterial_f_ScaleRatioA].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioB, objData.floats[SlotMaterial_f_ScaleRatioB].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioC, objData.floats[SlotMaterial_f_ScaleRatioC].GetInterpolated(time));
                // TextureWidth and TextureHeight pass through GetInterpolated like every other
                // float, so between recorded points they get whatever non-integer value the track
                // yields. No size is taken from the textures bound above.
                material.SetFloat(ShaderSlotMaterial_f_TextureWidth, objData.floats[SlotMaterial_f_TextureWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureHeight, objData.floats[SlotMaterial_f_TextureHeight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GradientScale, objData.floats[SlotMaterial_f_GradientScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleX, objData.floats[SlotMaterial_f_ScaleX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleY, objData.floats[SlotMaterial_f_ScaleY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_PerspectiveFilter, objData.floats[SlotMaterial_f_PerspectiveFilter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetX, objData.floats[SlotMaterial_f_VertexOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetY, objData.floats[SlotMaterial_f_VertexOffsetY].GetInterpolated(time));
                break;
            case 12:
                // ID 12 binds MainTex and BlurTex, two ref reads and no numeric work. BlurTex is
                // not the same constant as MainTexBlurred in ID 28 or BlurredColor in ID 26.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BlurTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BlurTex].Get(time)));
                break;
            case 13:
                // ID 13 has the longest list here at 64 writes: 5 textures, 3 vectors, 7 colors
                // and 49 floats. ID 77 writes the same properties in the same order. ID 34 differs
                // only by keeping ColorMask without the other five stencil floats. Compared with
                // ID 11, it adds the stencil block, LightAngle through Ambient, the underlay group
                // and the mask values, and it drops SpecColor, FaceShininess and OutlineShininess.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                // The stencil block comes right after the two base textures. Its place in the list
                // does not change the result, since no property is written twice within this case.
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_FaceTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FaceTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_FaceUVSpeedX, objData.floats[SlotMaterial_f_FaceUVSpeedX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceUVSpeedY, objData.floats[SlotMaterial_f_FaceUVSpeedY].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_FaceColor, objData.colors[SlotMaterial_c_FaceColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceDilate, objData.floats[SlotMaterial_f_FaceDilate].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_OutlineTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_OutlineTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_OutlineUVSpeedX, objData.floats[SlotMaterial_f_OutlineUVSpeedX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineUVSpeedY, objData.floats[SlotMaterial_f_OutlineUVSpeedY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineSoftness, objData.floats[SlotMaterial_f_OutlineSoftness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Bevel, objData.floats[SlotMaterial_f_Bevel].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelOffset, objData.floats[SlotMaterial_f_BevelOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelWidth, objData.floats[SlotMaterial_f_BevelWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelClamp, objData.floats[SlotMaterial_f_BevelClamp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelRoundness, objData.floats[SlotMaterial_f_BevelRoundness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpOutline, objData.floats[SlotMaterial_f_BumpOutline].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpFace, objData.floats[SlotMaterial_f_BumpFace].GetInterpolated(time));
                // ReflectFaceColor and ReflectOutlineColor are colors read from objData.colors.
                // The Cube texture they sit beside comes from refs, so the three reflection inputs
                // span two collections.
                material.SetColor(ShaderSlotMaterial_c_ReflectFaceColor, objData.colors[SlotMaterial_c_ReflectFaceColor].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectOutlineColor, objData.colors[SlotMaterial_c_ReflectOutlineColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetVector(ShaderSlotMaterial_v_EnvMatrixRotation, objData.vec4s[SlotMaterial_v_EnvMatrixRotation].GetInterpolated(time));
                // From here ID 13 goes straight to the glow group without SpecColor or the
                // shininess floats that ID 11 writes at this point. Those properties stay
                // untouched under this ID.
                material.SetColor(ShaderSlotMaterial_c_GlowColor, objData.colors[SlotMaterial_c_GlowColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOffset, objData.floats[SlotMaterial_f_GlowOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowInner, objData.floats[SlotMaterial_f_GlowInner].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOuter, objData.floats[SlotMaterial_f_GlowOuter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowPower, objData.floats[SlotMaterial_f_GlowPower].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightNormal, objData.floats[SlotMaterial_f_WeightNormal].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightBold, objData.floats[SlotMaterial_f_WeightBold].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShaderFlags, objData.floats[SlotMaterial_f_ShaderFlags].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioA, objData.floats[SlotMaterial_f_ScaleRatioA].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioB, objData.floats[SlotMaterial_f_ScaleRatioB].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioC, objData.floats[SlotMaterial_f_ScaleRatioC].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureWidth, objData.floats[SlotMaterial_f_TextureWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureHeight, objData.floats[SlotMaterial_f_TextureHeight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GradientScale, objData.floats[SlotMaterial_f_GradientScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleX, objData.floats[SlotMaterial_f_ScaleX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleY, objData.floats[SlotMaterial_f_ScaleY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_PerspectiveFilter, objData.floats[SlotMaterial_f_PerspectiveFilter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetX, objData.floats[SlotMaterial_f_VertexOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetY, objData.floats[SlotMaterial_f_VertexOffsetY].GetInterpolated(time));
                // LightAngle and everything after it are values ID 11 never writes. Moving a
                // material from ID 11 to ID 13 sets them all, but moving it back leaves them at
                // the last values written here.
                material.SetFloat(ShaderSlotMaterial_f_LightAngle, objData.floats[SlotMaterial_f_LightAngle].GetInterpolated(time));
                // SpecularColor is a separate constant from SpecColor, which IDs 11, 17 and others
                // write, and from Specular, which IDs 223 to 227 write. Each reads its own color
                // track.
                material.SetColor(ShaderSlotMaterial_c_SpecularColor, objData.colors[SlotMaterial_c_SpecularColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SpecularPower, objData.floats[SlotMaterial_f_SpecularPower].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Reflectivity, objData.floats[SlotMaterial_f_Reflectivity].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Diffuse, objData.floats[SlotMaterial_f_Diffuse].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Ambient, objData.floats[SlotMaterial_f_Ambient].GetInterpolated(time));
                // The underlay group is one color followed by four floats, UnderlayOffsetX,
                // UnderlayOffsetY, UnderlayDilate and UnderlaySoftness. The same five-write group
                // appears in IDs 20, 34, 46 and 77.
                material.SetColor(ShaderSlotMaterial_c_UnderlayColor, objData.colors[SlotMaterial_c_UnderlayColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetX, objData.floats[SlotMaterial_f_UnderlayOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetY, objData.floats[SlotMaterial_f_UnderlayOffsetY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayDilate, objData.floats[SlotMaterial_f_UnderlayDilate].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlaySoftness, objData.floats[SlotMaterial_f_UnderlaySoftness].GetInterpolated(time));
                // MaskCoord and ClipRect are vectors taken from objData.vec4s. The two
                // MaskSoftness values after them are separate floats, so the mask settings span
                // two collections.
                material.SetVector(ShaderSlotMaterial_v_MaskCoord, objData.vec4s[SlotMaterial_v_MaskCoord].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_ClipRect, objData.vec4s[SlotMaterial_v_ClipRect].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessX, objData.floats[SlotMaterial_f_MaskSoftnessX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessY, objData.floats[SlotMaterial_f_MaskSoftnessY].GetInterpolated(time));
                break;
            case 14:
                // ID 14 shares the one-texture body listed under ID 1.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 15:
                // ID 15 also has only the MainTex write; adding a property here would change ID 15
                // alone.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 16:
                // ID 16 binds three textures, MainTex, FgOverlap and LowRez, and writes no
                // numbers. All three ref slots must be present in objData.refs for this ID.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_FgOverlap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FgOverlap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_LowRez, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LowRez].Get(time)));
                break;
            case 17:
                // ID 17 writes two textures, two colors and three floats. ID 90 begins with the
                // same five properties (MainTex, BumpMap, Color, SpecColor, Shininess) and the
                // float EdgeLength. It then writes Parallax and ParallaxMap where this case writes
                // Smoothness.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_EdgeLength, objData.floats[SlotMaterial_f_EdgeLength].GetInterpolated(time));
                // Smoothness here is a single float. It is not one of the four numbered
                // Smoothness0 to Smoothness3 floats written by IDs 217 and 219, so those tracks
                // are separate.
                material.SetFloat(ShaderSlotMaterial_f_Smoothness, objData.floats[SlotMaterial_f_Smoothness].GetInterpolated(time));
                break;
            case 18:
                // ID 18 pairs MainTex with one float, AccumOrig, which no other ID writes. A call
                // does one ref read and one interpolated float read.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_AccumOrig, objData.floats[SlotMaterial_f_AccumOrig].GetInterpolated(time));
                break;
            case 19:
                // ID 19 binds MainTex and Bloom. ID 38 has the same two writes in the same order.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Bloom, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Bloom].Get(time)));
                break;
            case 20:
                // ID 20 writes 30 properties: 1 texture, 3 colors, 2 vectors and 24 floats. It is
                // a trimmed face and outline list with no FaceTex, OutlineTex, BumpMap, UV-speed,
                // bevel, glow or lighting values, and only ColorMask from the stencil block. ID 46
                // writes this same list with the full stencil block in place of ColorMask alone
                // and MaskTex added at the end.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                // ColorMask is written without StencilComp, Stencil, StencilOp, StencilWriteMask
                // or StencilReadMask. Whatever stencil values the material already carries stay in
                // place under this ID.
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_FaceColor, objData.colors[SlotMaterial_c_FaceColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceDilate, objData.floats[SlotMaterial_f_FaceDilate].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineSoftness, objData.floats[SlotMaterial_f_OutlineSoftness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightNormal, objData.floats[SlotMaterial_f_WeightNormal].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightBold, objData.floats[SlotMaterial_f_WeightBold].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShaderFlags, objData.floats[SlotMaterial_f_ShaderFlags].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioA, objData.floats[SlotMaterial_f_ScaleRatioA].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioB, objData.floats[SlotMaterial_f_ScaleRatioB].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioC, objData.floats[SlotMaterial_f_ScaleRatioC].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureWidth, objData.floats[SlotMaterial_f_TextureWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureHeight, objData.floats[SlotMaterial_f_TextureHeight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GradientScale, objData.floats[SlotMaterial_f_GradientScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleX, objData.floats[SlotMaterial_f_ScaleX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleY, objData.floats[SlotMaterial_f_ScaleY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_PerspectiveFilter, objData.floats[SlotMaterial_f_PerspectiveFilter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetX, objData.floats[SlotMaterial_f_VertexOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetY, objData.floats[SlotMaterial_f_VertexOffsetY].GetInterpolated(time));
                // The underlay color and its four floats close the visual part of this list. After
                // them come the vector mask values and the two MaskSoftness floats, as in ID 13.
                material.SetColor(ShaderSlotMaterial_c_UnderlayColor, objData.colors[SlotMaterial_c_UnderlayColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetX, objData.floats[SlotMaterial_f_UnderlayOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetY, objData.floats[SlotMaterial_f_UnderlayOffsetY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayDilate, objData.floats[SlotMaterial_f_UnderlayDilate].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlaySoftness, objData.floats[SlotMaterial_f_UnderlaySoftness].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_MaskCoord, objData.vec4s[SlotMaterial_v_MaskCoord].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_ClipRect, objData.vec4s[SlotMaterial_v_ClipRect].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessX, objData.floats[SlotMaterial_f_MaskSoftnessX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessY, objData.floats[SlotMaterial_f_MaskSoftnessY].GetInterpolated(time));
                break;
            case 21:
                // ID 21 shares the MainTex-only body listed under ID 1.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 22:
                // ID 22 likewise writes MainTex alone.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 23:
                // ID 23 likewise writes MainTex alone.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 24:
                // ID 24 writes MainTex, Color and the float at SlotMaterial_fPixelSnap. IDs 113
                // and 174 have the same three writes. IDs 37, 81 and 88 start with them and add
                // more.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                // These constants are named ShaderSlotMaterial_fPixelSnap and
                // SlotMaterial_fPixelSnap, without the underscore after f that most float
                // constants have. A search for _f_PixelSnap will not find them.
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                break;
            case 25:
                // ID 25 writes MainTex, OutlineColor, OutlineWidth and fPixelSnap, but not Color.
                // A material reused from ID 24 keeps its last Color under this ID.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                break;
            case 26:
                // ID 26 binds MainTex, BlurredColor and FgCocMask, three ref reads and no numeric
                // work.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BlurredColor, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BlurredColor].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_FgCocMask, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FgCocMask].Get(time)));
                break;
            case 27:
                // ID 27 pairs the texture DistortTex with the float DistortStrength. The texture
                // follows Get and the strength follows GetInterpolated, so between recorded points
                // the strength can change while the bound texture stays the same.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DistortTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DistortTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_DistortStrength, objData.floats[SlotMaterial_f_DistortStrength].GetInterpolated(time));
                break;
            case 28:
                // ID 28 binds MainTex and MainTexBlurred, two separate ref slots.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_MainTexBlurred, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTexBlurred].Get(time)));
                break;
            case 29:
                // ID 29 writes MainTex only, as listed under ID 1.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 30:
                // ID 30 writes MainTex only, as listed under ID 1.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 31:
                // ID 31 binds MainTex and AdaptTex; no other ID writes AdaptTex.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_AdaptTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_AdaptTex].Get(time)));
                break;
            case 32:
                // ID 32 writes 27 properties: 3 textures (MainTex, FaceTex, OutlineTex), 3 colors
                // and 21 floats. It keeps the face, outline and glow values. It has no BumpMap,
                // UV-speed, bevel, reflection, Cube, stencil, lighting, underlay or mask writes,
                // and so it uses no vector track.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_FaceTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FaceTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_FaceColor, objData.colors[SlotMaterial_c_FaceColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceDilate, objData.floats[SlotMaterial_f_FaceDilate].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_OutlineTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_OutlineTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineSoftness, objData.floats[SlotMaterial_f_OutlineSoftness].GetInterpolated(time));
                // The glow group is one color and four floats, GlowOffset, GlowInner, GlowOuter
                // and GlowPower. The same five writes appear in IDs 11, 13, 34 and 77.
                material.SetColor(ShaderSlotMaterial_c_GlowColor, objData.colors[SlotMaterial_c_GlowColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOffset, objData.floats[SlotMaterial_f_GlowOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowInner, objData.floats[SlotMaterial_f_GlowInner].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOuter, objData.floats[SlotMaterial_f_GlowOuter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowPower, objData.floats[SlotMaterial_f_GlowPower].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightNormal, objData.floats[SlotMaterial_f_WeightNormal].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightBold, objData.floats[SlotMaterial_f_WeightBold].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShaderFlags, objData.floats[SlotMaterial_f_ShaderFlags].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioA, objData.floats[SlotMaterial_f_ScaleRatioA].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioB, objData.floats[SlotMaterial_f_ScaleRatioB].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioC, objData.floats[SlotMaterial_f_ScaleRatioC].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureWidth, objData.floats[SlotMaterial_f_TextureWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureHeight, objData.floats[SlotMaterial_f_TextureHeight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GradientScale, objData.floats[SlotMaterial_f_GradientScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleX, objData.floats[SlotMaterial_f_ScaleX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleY, objData.floats[SlotMaterial_f_ScaleY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_PerspectiveFilter, objData.floats[SlotMaterial_f_PerspectiveFilter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetX, objData.floats[SlotMaterial_f_VertexOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetY, objData.floats[SlotMaterial_f_VertexOffsetY].GetInterpolated(time));
                break;
            case 33:
                // ID 33 writes one texture, one color, two vectors and five floats. ReferencePoint
                // and FXTime both come from objData.vec4s. FXTime is replayed from its recorded
                // track at the given time, not computed from the time argument, so the material
                // sees the stored value.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                // AuraColor is also written by ID 62. The two IDs read the same slot,
                // SlotMaterial_c_AuraColor, from colors.
                material.SetColor(ShaderSlotMaterial_c_AuraColor, objData.colors[SlotMaterial_c_AuraColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_ReferencePoint, objData.vec4s[SlotMaterial_v_ReferencePoint].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_DistortAmplitude, objData.floats[SlotMaterial_f_DistortAmplitude].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_DistortFrequency, objData.floats[SlotMaterial_f_DistortFrequency].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_AmplitudeDistance, objData.floats[SlotMaterial_f_AmplitudeDistance].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_FXTime, objData.vec4s[SlotMaterial_v_FXTime].GetInterpolated(time));
                break;
            case 34:
                // ID 34 writes 59 properties: the ID 13 list without StencilComp, Stencil,
                // StencilOp, StencilWriteMask and StencilReadMask, so 64 minus 5. ColorMask stays
                // right after BumpMap, in the spot where ID 13's stencil block ends.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                // Here ColorMask is the only stencil-block value written. Stencil properties left
                // on the material by an earlier ID 13 or 77 call stay as they were.
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_FaceTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FaceTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_FaceUVSpeedX, objData.floats[SlotMaterial_f_FaceUVSpeedX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceUVSpeedY, objData.floats[SlotMaterial_f_FaceUVSpeedY].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_FaceColor, objData.colors[SlotMaterial_c_FaceColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceDilate, objData.floats[SlotMaterial_f_FaceDilate].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_OutlineTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_OutlineTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_OutlineUVSpeedX, objData.floats[SlotMaterial_f_OutlineUVSpeedX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineUVSpeedY, objData.floats[SlotMaterial_f_OutlineUVSpeedY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineSoftness, objData.floats[SlotMaterial_f_OutlineSoftness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Bevel, objData.floats[SlotMaterial_f_Bevel].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelOffset, objData.floats[SlotMaterial_f_BevelOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelWidth, objData.floats[SlotMaterial_f_BevelWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelClamp, objData.floats[SlotMaterial_f_BevelClamp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelRoundness, objData.floats[SlotMaterial_f_BevelRoundness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpOutline, objData.floats[SlotMaterial_f_BumpOutline].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpFace, objData.floats[SlotMaterial_f_BumpFace].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectFaceColor, objData.colors[SlotMaterial_c_ReflectFaceColor].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectOutlineColor, objData.colors[SlotMaterial_c_ReflectOutlineColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetVector(ShaderSlotMaterial_v_EnvMatrixRotation, objData.vec4s[SlotMaterial_v_EnvMatrixRotation].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_GlowColor, objData.colors[SlotMaterial_c_GlowColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOffset, objData.floats[SlotMaterial_f_GlowOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowInner, objData.floats[SlotMaterial_f_GlowInner].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOuter, objData.floats[SlotMaterial_f_GlowOuter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowPower, objData.floats[SlotMaterial_f_GlowPower].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightNormal, objData.floats[SlotMaterial_f_WeightNormal].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightBold, objData.floats[SlotMaterial_f_WeightBold].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShaderFlags, objData.floats[SlotMaterial_f_ShaderFlags].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioA, objData.floats[SlotMaterial_f_ScaleRatioA].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioB, objData.floats[SlotMaterial_f_ScaleRatioB].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioC, objData.floats[SlotMaterial_f_ScaleRatioC].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureWidth, objData.floats[SlotMaterial_f_TextureWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureHeight, objData.floats[SlotMaterial_f_TextureHeight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GradientScale, objData.floats[SlotMaterial_f_GradientScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleX, objData.floats[SlotMaterial_f_ScaleX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleY, objData.floats[SlotMaterial_f_ScaleY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_PerspectiveFilter, objData.floats[SlotMaterial_f_PerspectiveFilter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetX, objData.floats[SlotMaterial_f_VertexOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetY, objData.floats[SlotMaterial_f_VertexOffsetY].GetInterpolated(time));
                // From LightAngle on, the order matches ID 13 exactly: lighting values, then the
                // underlay group, then the vector and float mask values.
                material.SetFloat(ShaderSlotMaterial_f_LightAngle, objData.floats[SlotMaterial_f_LightAngle].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecularColor, objData.colors[SlotMaterial_c_SpecularColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SpecularPower, objData.floats[SlotMaterial_f_SpecularPower].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Reflectivity, objData.floats[SlotMaterial_f_Reflectivity].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Diffuse, objData.floats[SlotMaterial_f_Diffuse].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Ambient, objData.floats[SlotMaterial_f_Ambient].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_UnderlayColor, objData.colors[SlotMaterial_c_UnderlayColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetX, objData.floats[SlotMaterial_f_UnderlayOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetY, objData.floats[SlotMaterial_f_UnderlayOffsetY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayDilate, objData.floats[SlotMaterial_f_UnderlayDilate].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlaySoftness, objData.floats[SlotMaterial_f_UnderlaySoftness].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_MaskCoord, objData.vec4s[SlotMaterial_v_MaskCoord].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_ClipRect, objData.vec4s[SlotMaterial_v_ClipRect].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessX, objData.floats[SlotMaterial_f_MaskSoftnessX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessY, objData.floats[SlotMaterial_f_MaskSoftnessY].GetInterpolated(time));
                break;
            case 35:
                // ID 35 repeats ID 3's three writes (MainTex, Color, ToonShade) and adds
                // OutlineColor and the float Outline. Outline is a different constant from
                // OutlineWidth, which the face-style IDs use.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ToonShade, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ToonShade].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Outline, objData.floats[SlotMaterial_f_Outline].GetInterpolated(time));
                break;
            case 36:
                // ID 36 binds four textures. It shares MainTex and TapMedium with ID 4, then binds
                // TapLowBackground and TapLowForeground, not TapLow and TapHigh.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TapMedium, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TapMedium].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TapLowBackground, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TapLowBackground].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TapLowForeground, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TapLowForeground].Get(time)));
                break;
            case 37:
                // ID 37 is ID 24's three writes plus the float Angle. Angle is read from its own
                // track and written after fPixelSnap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Angle, objData.floats[SlotMaterial_f_Angle].GetInterpolated(time));
                break;
            case 38:
                // ID 38 has the same two writes as ID 19, MainTex and Bloom.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Bloom, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Bloom].Get(time)));
                break;
            case 39:
                // ID 39 binds three textures: MainTex, RandomTexture and SSAO. It reads no numeric
                // track.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RandomTexture, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RandomTexture].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_SSAO, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_SSAO].Get(time)));
                break;
            case 40:
                // ID 40 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 41:
                // ID 41 binds MainTex and RgbTex, a subset of ID 9's four textures.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RgbTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RgbTex].Get(time)));
                break;
            case 42:
                // ID 42 is identical to ID 2: MainTex, GrainTex and ScratchTex, in that order.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_GrainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_GrainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_ScratchTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ScratchTex].Get(time)));
                break;
            case 43:
                // ID 43 writes 14 properties: MainTex, the six-value stencil block, FaceTex,
                // FaceColor, both vertex offsets, ClipRect and the two MaskSoftness floats. It has
                // no outline, weight or scale values, and ClipRect is its only vector read.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                // FaceTex and FaceColor come after the stencil block, so a failing stencil lookup
                // leaves both face properties with their old values.
                material.SetTexture(ShaderSlotMaterial_t_FaceTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FaceTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_FaceColor, objData.colors[SlotMaterial_c_FaceColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetX, objData.floats[SlotMaterial_f_VertexOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetY, objData.floats[SlotMaterial_f_VertexOffsetY].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_ClipRect, objData.vec4s[SlotMaterial_v_ClipRect].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessX, objData.floats[SlotMaterial_f_MaskSoftnessX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessY, objData.floats[SlotMaterial_f_MaskSoftnessY].GetInterpolated(time));
                break;
            case 44:
                // ID 44 writes MainTex, Color, the stencil block, ClipRect and UseUIAlphaClip, ten
                // writes in all. IDs 221, 222, 229 and 231 have the same list without ClipRect.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_ClipRect, objData.vec4s[SlotMaterial_v_ClipRect].GetInterpolated(time));
                // UseUIAlphaClip is a float read through GetInterpolated like the others. The code
                // does not treat it as a boolean or snap it to 0 or 1.
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                break;
            case 45:
                // ID 45 binds MainTex, HrDepthTex and LrDepthTex, three ref reads and nothing
                // numeric.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_HrDepthTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_HrDepthTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_LrDepthTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LrDepthTex].Get(time)));
                break;
            case 46:
                // ID 46 writes 36 properties: the 30 of ID 20, the five stencil floats from
                // StencilComp to StencilReadMask inserted before ColorMask, and MaskTex as the
                // last write (30 + 5 + 1 = 36). Two textures, 3 colors, 2 vectors and 29 floats.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_FaceColor, objData.colors[SlotMaterial_c_FaceColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceDilate, objData.floats[SlotMaterial_f_FaceDilate].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineSoftness, objData.floats[SlotMaterial_f_OutlineSoftness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightNormal, objData.floats[SlotMaterial_f_WeightNormal].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightBold, objData.floats[SlotMaterial_f_WeightBold].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShaderFlags, objData.floats[SlotMaterial_f_ShaderFlags].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioA, objData.floats[SlotMaterial_f_ScaleRatioA].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioB, objData.floats[SlotMaterial_f_ScaleRatioB].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioC, objData.floats[SlotMaterial_f_ScaleRatioC].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureWidth, objData.floats[SlotMaterial_f_TextureWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureHeight, objData.floats[SlotMaterial_f_TextureHeight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GradientScale, objData.floats[SlotMaterial_f_GradientScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleX, objData.floats[SlotMaterial_f_ScaleX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleY, objData.floats[SlotMaterial_f_ScaleY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_PerspectiveFilter, objData.floats[SlotMaterial_f_PerspectiveFilter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetX, objData.floats[SlotMaterial_f_VertexOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetY, objData.floats[SlotMaterial_f_VertexOffsetY].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_UnderlayColor, objData.colors[SlotMaterial_c_UnderlayColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetX, objData.floats[SlotMaterial_f_UnderlayOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetY, objData.floats[SlotMaterial_f_UnderlayOffsetY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayDilate, objData.floats[SlotMaterial_f_UnderlayDilate].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlaySoftness, objData.floats[SlotMaterial_f_UnderlaySoftness].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_MaskCoord, objData.vec4s[SlotMaterial_v_MaskCoord].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_ClipRect, objData.vec4s[SlotMaterial_v_ClipRect].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessX, objData.floats[SlotMaterial_f_MaskSoftnessX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessY, objData.floats[SlotMaterial_f_MaskSoftnessY].GetInterpolated(time));
                // MaskTex is the only texture after MainTex and the last write of the case. If its
                // ref lookup fails, every numeric property above has already been updated for this
                // time.
                material.SetTexture(ShaderSlotMaterial_t_MaskTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MaskTex].Get(time)));
                break;
            case 47:
                // ID 47 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 48:
                // ID 48 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 49:
                // ID 49 writes MainTex, Color, OutlineColor, the float Outline and the texture
                // Ramp. ID 51 keeps MainTex, Color and Ramp without the two outline values. Ramp
                // is a different constant from RampTex in IDs 67 and 68.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Outline, objData.floats[SlotMaterial_f_Outline].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Ramp, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Ramp].Get(time)));
                break;
            case 50:
                // ID 50 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 51:
                // ID 51 writes three of ID 49's five properties. OutlineColor and Outline keep
                // their earlier values on a material that switches from ID 49 to ID 51.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Ramp, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Ramp].Get(time)));
                break;
            case 52:
                // ID 52 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 53:
                // ID 53 binds MainTex and Source, two ref reads.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Source, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Source].Get(time)));
                break;
            case 54:
                // ID 54 binds MainTex, NoiseTex, VelTex and NeighbourMaxTex. ID 60 has the same
                // four writes in the same order, and IDs 63 and 73 share its first two.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_NoiseTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_NoiseTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_VelTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_VelTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_NeighbourMaxTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_NeighbourMaxTex].Get(time)));
                break;
            case 55:
                // ID 55 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 56:
                // ID 56 writes three textures, one float and one color: MainTex, RemapTex,
                // RemapStrength, RemapStrengthMask and RemapColorModulation. ID 81 also binds
                // RemapTex but pairs it with RemapColor, a different color constant, so the two
                // IDs read different color slots.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RemapTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RemapTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_RemapStrength, objData.floats[SlotMaterial_f_RemapStrength].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_RemapStrengthMask, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RemapStrengthMask].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_RemapColorModulation, objData.colors[SlotMaterial_c_RemapColorModulation].GetInterpolated(time));
                break;
            case 57:
                // ID 57 writes Color, ShadowTex and FalloffTex, with no MainTex. ID 75 binds the
                // same two textures without Color, so moving between 57 and 75 leaves Color at its
                // last value.
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ShadowTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ShadowTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_FalloffTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FalloffTex].Get(time)));
                break;
            case 58:
                // ID 58 binds MainTex and NonBlurredTex. ID 93 has the same pair.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_NonBlurredTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_NonBlurredTex].Get(time)));
                break;
            case 59:
                // ID 59 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 60:
                // ID 60 is identical to ID 54, four textures and no numbers.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_NoiseTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_NoiseTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_VelTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_VelTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_NeighbourMaxTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_NeighbourMaxTex].Get(time)));
                break;
            case 61:
                // ID 61 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 62:
                // ID 62 writes two textures, one color and two floats. It shares fPixelSnap and
                // AuraColor with ID 33, and EffectTex and TimeDisplacement appear under no other
                // ID. TimeDisplacement comes from its track, not from the time argument.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_AuraColor, objData.colors[SlotMaterial_c_AuraColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_EffectTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_EffectTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_TimeDisplacement, objData.floats[SlotMaterial_f_TimeDisplacement].GetInterpolated(time));
                break;
            case 63:
                // ID 63 binds MainTex and NoiseTex. ID 73 has the same pair.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_NoiseTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_NoiseTex].Get(time)));
                break;
            case 64:
                // ID 64 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 65:
                // ID 65 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 66:
                // ID 66 is an empty case. The call returns without reading objData or touching the
                // material, the same outcome as an ID with no case. IDs 98, 100, 101, 102, 107 and
                // 109 to 112 are empty in the same way.
                break;
            case 67:
                // ID 67 binds MainTex and RampTex. ID 68 has the same two writes in the same
                // order.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RampTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RampTex].Get(time)));
                break;
            case 68:
                // ID 68 is identical to ID 67.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RampTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RampTex].Get(time)));
                break;
            case 69:
                // ID 69 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 70:
                // ID 70 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 71:
                // ID 71 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 72:
                // ID 72 binds MainTex and CurTex; CurTex appears under no other ID.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_CurTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_CurTex].Get(time)));
                break;
            case 73:
                // ID 73 repeats ID 63's MainTex and NoiseTex pair.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_NoiseTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_NoiseTex].Get(time)));
                break;
            case 74:
                // ID 74 writes MainTex, Color and the texture Mask. Mask is a different constant
                // from MaskTex in ID 46, though IDs 225 and 226 bind this same Mask slot.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Mask, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Mask].Get(time)));
                break;
            case 75:
                // ID 75 binds only ShadowTex and FalloffTex. Like ID 57, it leaves MainTex
                // untouched, and unlike ID 57 it does not write Color.
                material.SetTexture(ShaderSlotMaterial_t_ShadowTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ShadowTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_FalloffTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FalloffTex].Get(time)));
                break;
            case 76:
                // ID 76 binds MainTex and VignetteTex, two ref reads.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_VignetteTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_VignetteTex].Get(time)));
                break;
            case 77:
                // ID 77 repeats the ID 13 list property for property, 64 writes in the same order.
                // A change to either case is not picked up by the other.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                // As in ID 13, the face values start only after MainTex, BumpMap and all six
                // stencil floats are written. A failure in the stencil block leaves the whole
                // face, outline and glow list unchanged.
                material.SetTexture(ShaderSlotMaterial_t_FaceTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FaceTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_FaceUVSpeedX, objData.floats[SlotMaterial_f_FaceUVSpeedX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceUVSpeedY, objData.floats[SlotMaterial_f_FaceUVSpeedY].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_FaceColor, objData.colors[SlotMaterial_c_FaceColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_FaceDilate, objData.floats[SlotMaterial_f_FaceDilate].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_OutlineColor, objData.colors[SlotMaterial_c_OutlineColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_OutlineTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_OutlineTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_OutlineUVSpeedX, objData.floats[SlotMaterial_f_OutlineUVSpeedX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineUVSpeedY, objData.floats[SlotMaterial_f_OutlineUVSpeedY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineWidth, objData.floats[SlotMaterial_f_OutlineWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OutlineSoftness, objData.floats[SlotMaterial_f_OutlineSoftness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Bevel, objData.floats[SlotMaterial_f_Bevel].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelOffset, objData.floats[SlotMaterial_f_BevelOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelWidth, objData.floats[SlotMaterial_f_BevelWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelClamp, objData.floats[SlotMaterial_f_BevelClamp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BevelRoundness, objData.floats[SlotMaterial_f_BevelRoundness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpOutline, objData.floats[SlotMaterial_f_BumpOutline].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpFace, objData.floats[SlotMaterial_f_BumpFace].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectFaceColor, objData.colors[SlotMaterial_c_ReflectFaceColor].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectOutlineColor, objData.colors[SlotMaterial_c_ReflectOutlineColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetVector(ShaderSlotMaterial_v_EnvMatrixRotation, objData.vec4s[SlotMaterial_v_EnvMatrixRotation].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_GlowColor, objData.colors[SlotMaterial_c_GlowColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOffset, objData.floats[SlotMaterial_f_GlowOffset].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowInner, objData.floats[SlotMaterial_f_GlowInner].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowOuter, objData.floats[SlotMaterial_f_GlowOuter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GlowPower, objData.floats[SlotMaterial_f_GlowPower].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightNormal, objData.floats[SlotMaterial_f_WeightNormal].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WeightBold, objData.floats[SlotMaterial_f_WeightBold].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShaderFlags, objData.floats[SlotMaterial_f_ShaderFlags].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioA, objData.floats[SlotMaterial_f_ScaleRatioA].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioB, objData.floats[SlotMaterial_f_ScaleRatioB].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleRatioC, objData.floats[SlotMaterial_f_ScaleRatioC].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureWidth, objData.floats[SlotMaterial_f_TextureWidth].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TextureHeight, objData.floats[SlotMaterial_f_TextureHeight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_GradientScale, objData.floats[SlotMaterial_f_GradientScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleX, objData.floats[SlotMaterial_f_ScaleX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ScaleY, objData.floats[SlotMaterial_f_ScaleY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_PerspectiveFilter, objData.floats[SlotMaterial_f_PerspectiveFilter].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetX, objData.floats[SlotMaterial_f_VertexOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_VertexOffsetY, objData.floats[SlotMaterial_f_VertexOffsetY].GetInterpolated(time));
                // LightAngle starts the run of lighting, underlay and mask values that IDs 13 and
                // 34 also write and ID 11 does not.
                material.SetFloat(ShaderSlotMaterial_f_LightAngle, objData.floats[SlotMaterial_f_LightAngle].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecularColor, objData.colors[SlotMaterial_c_SpecularColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SpecularPower, objData.floats[SlotMaterial_f_SpecularPower].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Reflectivity, objData.floats[SlotMaterial_f_Reflectivity].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Diffuse, objData.floats[SlotMaterial_f_Diffuse].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Ambient, objData.floats[SlotMaterial_f_Ambient].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_UnderlayColor, objData.colors[SlotMaterial_c_UnderlayColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetX, objData.floats[SlotMaterial_f_UnderlayOffsetX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayOffsetY, objData.floats[SlotMaterial_f_UnderlayOffsetY].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlayDilate, objData.floats[SlotMaterial_f_UnderlayDilate].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UnderlaySoftness, objData.floats[SlotMaterial_f_UnderlaySoftness].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_MaskCoord, objData.vec4s[SlotMaterial_v_MaskCoord].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_ClipRect, objData.vec4s[SlotMaterial_v_ClipRect].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessX, objData.floats[SlotMaterial_f_MaskSoftnessX].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_MaskSoftnessY, objData.floats[SlotMaterial_f_MaskSoftnessY].GetInterpolated(time));
                break;
            case 78:
                // ID 78 binds MainTex, SmallTex and Curve, three ref reads. Curve is a different
                // constant from ZCurve in ID 9.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_SmallTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_SmallTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Curve, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Curve].Get(time)));
                break;
            case 79:
                // ID 79 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 80:
                // ID 80 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 81:
                // ID 81 is ID 24's three writes plus RemapTex and RemapColor. RemapColor is its
                // own color constant, not the RemapColorModulation that ID 56 reads.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_RemapTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RemapTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_RemapColor, objData.colors[SlotMaterial_c_RemapColor].GetInterpolated(time));
                break;
            case 82:
                // ID 82 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 83:
                // ID 83 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 84:
                // ID 84 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 85:
                // ID 85 binds MainTex and Skybox, two of ID 8's three textures.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Skybox, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Skybox].Get(time)));
                break;
            case 86:
                // ID 86 binds MainTex and ColorBuffer. ID 94 has the same pair.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_ColorBuffer, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ColorBuffer].Get(time)));
                break;
            case 87:
                // ID 87 binds MainTex and Overlay; Overlay appears under no other ID.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Overlay, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Overlay].Get(time)));
                break;
            case 88:
                // ID 88 is ID 24's three writes plus fSaturation and fValue. Both use the same
                // no-underscore naming as fPixelSnap. fValue is a different constant from f_value,
                // which ID 177 writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fSaturation, objData.floats[SlotMaterial_fSaturation].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fValue, objData.floats[SlotMaterial_fValue].GetInterpolated(time));
                break;
            case 89:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 90:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                // ID 90 writes eight properties. It shares its first six with ID 17 and then
                // writes Parallax and ParallaxMap, not Smoothness. The Parallax float and the
                // ParallaxMap texture come from different collections, floats and refs.
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_EdgeLength, objData.floats[SlotMaterial_f_EdgeLength].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                break;
            case 91:
                // ID 91 writes MainTex and three floats, EdgeThresholdMin, EdgeThreshold and
                // EdgeSharpness. Each comes from its own track, and nothing here keeps the minimum
                // below the threshold.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_EdgeThresholdMin, objData.floats[SlotMaterial_f_EdgeThresholdMin].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_EdgeThreshold, objData.floats[SlotMaterial_f_EdgeThreshold].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_EdgeSharpness, objData.floats[SlotMaterial_f_EdgeSharpness].GetInterpolated(time));
                break;
            case 92:
                // ID 92 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 93:
                // ID 93 repeats ID 58's MainTex and NonBlurredTex pair.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_NonBlurredTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_NonBlurredTex].Get(time)));
                break;
            case 94:
                // ID 94 repeats ID 86's MainTex and ColorBuffer pair.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_ColorBuffer, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ColorBuffer].Get(time)));
                break;
            case 95:
                // ID 95 writes MainTex, Color and Cutoff. IDs 124 and 126 have the same three
                // writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                break;
            case 96:
                // ID 96 writes MainTex and Color. IDs 117, 147 and 149 have the same pair.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            case 97:
                // ID 97 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 98:
                // ID 98 is empty and changes nothing; see ID 66.
                break;
            case 99:
                // ID 99 binds no texture and writes Color plus six floats: SrcBlend, DstBlend,
                // ZWrite, ZTest, Cull and ZBias. They are ordinary float properties set through
                // SetFloat from interpolated tracks. ID 137 writes only SrcBlend and DstBlend, and
                // IDs 175 and 176 also write SrcBlend, DstBlend and ZWrite.
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SrcBlend, objData.floats[SlotMaterial_f_SrcBlend].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_DstBlend, objData.floats[SlotMaterial_f_DstBlend].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ZWrite, objData.floats[SlotMaterial_f_ZWrite].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ZTest, objData.floats[SlotMaterial_f_ZTest].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cull, objData.floats[SlotMaterial_f_Cull].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ZBias, objData.floats[SlotMaterial_f_ZBias].GetInterpolated(time));
                break;
            case 100:
                // ID 100 is empty, as are IDs 101 and 102 after it; see ID 66.
                break;
            case 101:
                break;
            case 102:
                break;
            case 103:
                // IDs 103 to 106 each write MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 104:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 105:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 106:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 107:
                // ID 107 is empty; see ID 66.
                break;
            case 108:
                // ID 108 binds only ShadowMapTexture. It is the one ID whose single write is a
                // texture other than MainTex. IDs 138 and 139 bind the same slot alongside two
                // light textures.
                material.SetTexture(ShaderSlotMaterial_t_ShadowMapTexture, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ShadowMapTexture].Get(time)));
                break;
            case 109:
                // IDs 109 to 112 are empty; a call with any of them changes nothing.
                break;
            case 110:
                break;
            case 111:
                break;
            case 112:
                break;
            case 113:
                // ID 113 has the same three writes as ID 24: MainTex, Color and fPixelSnap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                break;
            case 114:
                // ID 114 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 115:
                // ID 115 writes MainTex, BumpMap and Color. ID 145 has the same three writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            case 116:
                // ID 116 writes MainTex, BumpMap, Color, SpecColor and Shininess. ID 146 has the
                // same five writes, and ID 118 drops only BumpMap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                break;
            case 117:
                // ID 117 writes MainTex and Color, as do IDs 96, 147 and 149.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            case 118:
                // ID 118 writes MainTex, Color, SpecColor and Shininess. IDs 150 and 215 have the
                // same four writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                break;
            case 119:
                // ID 119 writes MainTex, BumpMap, Color, Parallax and ParallaxMap. ID 151 has the
                // same five writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                break;
            case 120:
                // ID 120 is ID 119 with SpecColor and Shininess added after Color, seven writes.
                // ID 152 has the same seven.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                break;
            case 121:
                // ID 121 writes MainTex, Color, SpecColor, Shininess and Emission, where Emission
                // is a color written with SetColor. ID 153 has the same five writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_Emission, objData.colors[SlotMaterial_c_Emission].GetInterpolated(time));
                break;
            case 122:
                // ID 122 writes MainTex, BumpMap, Color and Cutoff. ID 123 adds SpecColor and
                // Shininess before Cutoff.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                break;
            case 123:
                // ID 123 writes six properties: two textures, two colors and two floats.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                break;
            case 124:
                // ID 124 repeats ID 95's three writes, MainTex, Color and Cutoff.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                break;
            case 125:
                // ID 125 writes MainTex, Color, SpecColor, Shininess and Cutoff. ID 127 adds the
                // Emission color at the end.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                break;
            case 126:
                // ID 126 repeats ID 95's three writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                break;
            case 127:
                // ID 127 writes six properties, ending with the Emission color read from colors at
                // SlotMaterial_c_Emission.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_Emission, objData.colors[SlotMaterial_c_Emission].GetInterpolated(time));
                break;
            case 128:
                // ID 128 writes MainTex, Color and DecalTex; DecalTex appears under no other ID.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_DecalTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DecalTex].Get(time)));
                break;
            case 129:
                // ID 129 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 130:
                // IDs 130 to 136 write Emission as a float through SetFloat and bind an Illum
                // texture. IDs 121, 127 and 153 write Emission as a color through SetColor. The
                // key and slot constants differ (f_Emission against c_Emission), so the two groups
                // read different tracks from different collections.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                // Emission here comes from objData.floats, so an object replayed under these IDs
                // needs a float track at SlotMaterial_f_Emission, not a color track.
                material.SetFloat(ShaderSlotMaterial_f_Emission, objData.floats[SlotMaterial_f_Emission].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Illum, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Illum].Get(time)));
                break;
            case 131:
                // ID 131 is ID 130 with SpecColor and Shininess added after Color, seven writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Emission, objData.floats[SlotMaterial_f_Emission].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Illum, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Illum].Get(time)));
                break;
            case 132:
                // ID 132 is ID 130 without BumpMap: MainTex, Color, Emission and Illum.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Emission, objData.floats[SlotMaterial_f_Emission].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Illum, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Illum].Get(time)));
                break;
            case 133:
                // ID 133 is ID 132 with SpecColor and Shininess added, six writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Emission, objData.floats[SlotMaterial_f_Emission].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Illum, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Illum].Get(time)));
                break;
            case 134:
                // ID 134 adds Parallax and ParallaxMap to ID 130's list before the Emission float
                // and Illum, seven writes in all.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Emission, objData.floats[SlotMaterial_f_Emission].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Illum, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Illum].Get(time)));
                break;
            case 135:
                // ID 135 is ID 134 with SpecColor and Shininess added, nine writes: four textures,
                // two colors and three floats.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Emission, objData.floats[SlotMaterial_f_Emission].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Illum, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Illum].Get(time)));
                break;
            case 136:
                // ID 136 has the same six writes as ID 133.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Emission, objData.floats[SlotMaterial_f_Emission].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Illum, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Illum].Get(time)));
                break;
            case 137:
                // ID 137 writes only SrcBlend and DstBlend and binds no texture. A call here reads
                // two float tracks and leaves every other property as it was.
                material.SetFloat(ShaderSlotMaterial_f_SrcBlend, objData.floats[SlotMaterial_f_SrcBlend].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_DstBlend, objData.floats[SlotMaterial_f_DstBlend].GetInterpolated(time));
                break;
            case 138:
                // ID 138 writes SrcBlend, DstBlend and three textures: ShadowMapTexture,
                // LightTexture0 and LightTextureB0. ID 139 binds the same three textures without
                // the two floats.
                material.SetFloat(ShaderSlotMaterial_f_SrcBlend, objData.floats[SlotMaterial_f_SrcBlend].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_DstBlend, objData.floats[SlotMaterial_f_DstBlend].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ShadowMapTexture, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ShadowMapTexture].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_LightTexture0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightTexture0].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_LightTextureB0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightTextureB0].Get(time)));
                break;
            case 139:
                // ID 139 binds three textures and no numbers. It leaves SrcBlend and DstBlend at
                // whatever an earlier ID 138 or 137 call set.
                material.SetTexture(ShaderSlotMaterial_t_ShadowMapTexture, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ShadowMapTexture].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_LightTexture0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightTexture0].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_LightTextureB0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightTextureB0].Get(time)));
                break;
            case 140:
                // ID 140 writes MainTex, BumpMap, Color and LightMap. IDs 141 to 144 are built on
                // it: 141 adds SpecColor and Shininess, and 142 drops BumpMap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_LightMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightMap].Get(time)));
                break;
            case 141:
                // ID 141 writes six properties: three textures, two colors and Shininess.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_LightMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightMap].Get(time)));
                break;
            case 142:
                // ID 142 writes MainTex, Color and LightMap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_LightMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightMap].Get(time)));
                break;
            case 143:
                // ID 143 writes MainTex, Color, SpecColor, Shininess and LightMap. ID 144 has the
                // same five writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_LightMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightMap].Get(time)));
                break;
            case 144:
                // ID 144 is identical to ID 143.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_LightMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LightMap].Get(time)));
                break;
            case 145:
                // ID 145 repeats ID 115's MainTex, BumpMap and Color.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            case 146:
                // ID 146 repeats ID 116's five writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                break;
            case 147:
                // ID 147 writes MainTex and Color, like ID 96.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            case 148:
                // ID 148 writes MainTex, Color and Detail. Detail is a different constant from
                // DetailTex in IDs 195 and 224.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Detail, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Detail].Get(time)));
                break;
            case 149:
                // ID 149 writes MainTex and Color, like ID 96.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            case 150:
                // ID 150 repeats ID 118's four writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                break;
            case 151:
                // ID 151 repeats ID 119's five writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                break;
            case 152:
                // ID 152 repeats ID 120's seven writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                break;
            case 153:
                // ID 153 repeats ID 121's five writes, ending with the Emission color.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_Emission, objData.colors[SlotMaterial_c_Emission].GetInterpolated(time));
                break;
            case 154:
                // IDs 154, 155 and 157 write MainTex, TintColor and InvFade. IDs 156, 158, 159 and
                // 160 drop TintColor. InvFade is the only float across all seven, read from the
                // same slot.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_TintColor, objData.colors[SlotMaterial_c_TintColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_InvFade, objData.floats[SlotMaterial_f_InvFade].GetInterpolated(time));
                break;
            case 155:
                // ID 155 is identical to ID 154.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_TintColor, objData.colors[SlotMaterial_c_TintColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_InvFade, objData.floats[SlotMaterial_f_InvFade].GetInterpolated(time));
                break;
            case 156:
                // ID 156 writes MainTex and InvFade. TintColor keeps whatever value it had.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_InvFade, objData.floats[SlotMaterial_f_InvFade].GetInterpolated(time));
                break;
            case 157:
                // ID 157 is identical to ID 154.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_TintColor, objData.colors[SlotMaterial_c_TintColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_InvFade, objData.floats[SlotMaterial_f_InvFade].GetInterpolated(time));
                break;
            case 158:
                // ID 158 writes MainTex and InvFade, like ID 156.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_InvFade, objData.floats[SlotMaterial_f_InvFade].GetInterpolated(time));
                break;
            case 159:
                // ID 159 writes MainTex and InvFade, like ID 156.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_InvFade, objData.floats[SlotMaterial_f_InvFade].GetInterpolated(time));
                break;
            case 160:
                // ID 160 writes MainTex and InvFade, like ID 156.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_InvFade, objData.floats[SlotMaterial_f_InvFade].GetInterpolated(time));
                break;
            case 161:
                // ID 161 writes MainTex and EmisColor. ID 189 has the same pair. EmisColor is its
                // own color constant, distinct from Emission and EmissionColor.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_EmisColor, objData.colors[SlotMaterial_c_EmisColor].GetInterpolated(time));
                break;
            case 162:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                // IDs 162 to 170 each bind Cube and write ReflectColor. ID 162 writes MainTex,
                // BumpMap, Color, Cube and ReflectColor, and ID 163 repeats those five exactly.
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 163:
                // ID 163 is identical to ID 162.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 164:
                // ID 164 is ID 162 with SpecColor and Shininess inserted after Cube, seven writes.
                // ID 165 repeats it.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 165:
                // ID 165 is identical to ID 164.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 166:
                // ID 166 is ID 162 without BumpMap: MainTex, Color, Cube and ReflectColor. ID 170
                // has the same four writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 167:
                // ID 167 is ID 166 with SpecColor and Shininess added, six writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 168:
                // ID 168 adds Parallax and ParallaxMap to ID 162's list before ReflectColor, seven
                // writes in all.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 169:
                // ID 169 writes nine properties: four textures (MainTex, BumpMap, Cube,
                // ParallaxMap), three colors and two floats.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 170:
                // ID 170 repeats ID 166's four writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Cube, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Cube].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_ReflectColor, objData.colors[SlotMaterial_c_ReflectColor].GetInterpolated(time));
                break;
            case 171:
                // ID 171 writes Tint, Exposure, Rotation and one texture, Tex, and not MainTex.
                // Tex is read from SlotMaterial_t_Tex, a separate slot from MainTex.
                material.SetColor(ShaderSlotMaterial_c_Tint, objData.colors[SlotMaterial_c_Tint].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Exposure, objData.floats[SlotMaterial_f_Exposure].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Rotation, objData.floats[SlotMaterial_f_Rotation].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Tex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Tex].Get(time)));
                break;
            case 172:
                // ID 172 reads only floats and colors, four floats (Exposure, SunDisk, SunSize,
                // AtmosphereThickness) and two colors (SkyTint, GroundColor). It never calls
                // ReplaySystem.GetTexture.
                material.SetFloat(ShaderSlotMaterial_f_Exposure, objData.floats[SlotMaterial_f_Exposure].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SunDisk, objData.floats[SlotMaterial_f_SunDisk].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SunSize, objData.floats[SlotMaterial_f_SunSize].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_AtmosphereThickness, objData.floats[SlotMaterial_f_AtmosphereThickness].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SkyTint, objData.colors[SlotMaterial_c_SkyTint].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_GroundColor, objData.colors[SlotMaterial_c_GroundColor].GetInterpolated(time));
                break;
            case 173:
                // ID 173 writes Tint, Exposure and Rotation and then six face textures, FrontTex,
                // BackTex, LeftTex, RightTex, UpTex and DownTex, nine writes in all. ID 192 binds
                // the same six textures without the three numeric values.
                material.SetColor(ShaderSlotMaterial_c_Tint, objData.colors[SlotMaterial_c_Tint].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Exposure, objData.floats[SlotMaterial_f_Exposure].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Rotation, objData.floats[SlotMaterial_f_Rotation].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_FrontTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FrontTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BackTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BackTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_LeftTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LeftTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RightTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RightTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_UpTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_UpTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DownTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DownTex].Get(time)));
                break;
            case 174:
                // ID 174 repeats ID 24's MainTex, Color and fPixelSnap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_fPixelSnap, objData.floats[SlotMaterial_fPixelSnap].GetInterpolated(time));
                break;
            case 175:
                // ID 175 writes 23 properties: 9 textures, 2 colors (Color, EmissionColor) and 12
                // floats. The textures are MainTex, BumpMap, ParallaxMap, MetallicGlossMap,
                // OcclusionMap, EmissionMap, DetailMask, DetailAlbedoMap and DetailNormalMap. It
                // shares most of its list with ID 176 but writes Metallic and MetallicGlossMap,
                // not SpecColor and SpecGlossMap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                // SrcBlend, DstBlend and ZWrite are written here as ordinary float properties in
                // the middle of the list, the same way as in ID 99.
                material.SetFloat(ShaderSlotMaterial_f_SrcBlend, objData.floats[SlotMaterial_f_SrcBlend].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_DstBlend, objData.floats[SlotMaterial_f_DstBlend].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ZWrite, objData.floats[SlotMaterial_f_ZWrite].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Glossiness, objData.floats[SlotMaterial_f_Glossiness].GetInterpolated(time));
                // Metallic and MetallicGlossMap are written only under this ID. A material
                // switched to ID 176 keeps these two at their last values.
                material.SetFloat(ShaderSlotMaterial_f_Metallic, objData.floats[SlotMaterial_f_Metallic].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_MetallicGlossMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MetallicGlossMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_BumpScale, objData.floats[SlotMaterial_f_BumpScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OcclusionStrength, objData.floats[SlotMaterial_f_OcclusionStrength].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_OcclusionMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_OcclusionMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_EmissionColor, objData.colors[SlotMaterial_c_EmissionColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_EmissionMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_EmissionMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DetailMask, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailMask].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DetailAlbedoMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailAlbedoMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_DetailNormalMapScale, objData.floats[SlotMaterial_f_DetailNormalMapScale].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_DetailNormalMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailNormalMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_UVSec, objData.floats[SlotMaterial_f_UVSec].GetInterpolated(time));
                // Mode is the last write and, like UVSec before it, is a plain float. The method
                // calls only SetTexture, SetColor, SetFloat and SetVector, so nothing beyond these
                // property values is changed on the material.
                material.SetFloat(ShaderSlotMaterial_f_Mode, objData.floats[SlotMaterial_f_Mode].GetInterpolated(time));
                break;
            case 176:
                // ID 176 also writes 23 properties: 9 textures, 3 colors and 11 floats. Compared
                // with ID 175, it adds the color SpecColor and drops the float Metallic, and it
                // binds SpecGlossMap, written last, in place of MetallicGlossMap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Parallax, objData.floats[SlotMaterial_f_Parallax].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ParallaxMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ParallaxMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SrcBlend, objData.floats[SlotMaterial_f_SrcBlend].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_DstBlend, objData.floats[SlotMaterial_f_DstBlend].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ZWrite, objData.floats[SlotMaterial_f_ZWrite].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Glossiness, objData.floats[SlotMaterial_f_Glossiness].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BumpScale, objData.floats[SlotMaterial_f_BumpScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_OcclusionStrength, objData.floats[SlotMaterial_f_OcclusionStrength].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_OcclusionMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_OcclusionMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_EmissionColor, objData.colors[SlotMaterial_c_EmissionColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_EmissionMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_EmissionMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DetailMask, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailMask].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DetailAlbedoMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailAlbedoMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_DetailNormalMapScale, objData.floats[SlotMaterial_f_DetailNormalMapScale].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_DetailNormalMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailNormalMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_UVSec, objData.floats[SlotMaterial_f_UVSec].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Mode, objData.floats[SlotMaterial_f_Mode].GetInterpolated(time));
                // SpecGlossMap comes after Mode, so it is the one write in this case that a
                // failing Mode lookup would skip, besides Mode itself.
                material.SetTexture(ShaderSlotMaterial_t_SpecGlossMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_SpecGlossMap].Get(time)));
                break;
            case 177:
                // ID 177 binds TexA and TexB and writes the float f_value. The lowercase constant
                // ShaderSlotMaterial_f_value is distinct from ShaderSlotMaterial_fValue in ID 88,
                // and each reads its own slot.
                material.SetTexture(ShaderSlotMaterial_t_TexA, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TexA].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TexB, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TexB].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_value, objData.floats[SlotMaterial_f_value].GetInterpolated(time));
                break;
            case 178:
                // ID 178 writes MainTex and three floats, Texel, Level and Scale. ID 179 keeps
                // only MainTex and Level.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Texel, objData.floats[SlotMaterial_f_Texel].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Level, objData.floats[SlotMaterial_f_Level].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Scale, objData.floats[SlotMaterial_f_Scale].GetInterpolated(time));
                break;
            case 179:
                // ID 179 writes MainTex and Level. Texel and Scale keep values left by an earlier
                // ID 178 call.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Level, objData.floats[SlotMaterial_f_Level].GetInterpolated(time));
                break;
            case 180:
                // ID 180 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 181:
                // ID 181 writes only Color, like ID 6.
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            case 182:
                // ID 182 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 183:
                // ID 183 binds MainTex and BumpMap, two ref reads.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                break;
            case 184:
                // ID 184 writes MainTex, BumpMap and Shininess. ID 185 has the same three writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                break;
            case 185:
                // ID 185 is identical to ID 184.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                break;
            case 186:
                // IDs 186, 187 and 188 each write MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 187:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 188:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 189:
                // ID 189 repeats ID 161's MainTex and EmisColor.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_EmisColor, objData.colors[SlotMaterial_c_EmisColor].GetInterpolated(time));
                break;
            case 190:
                // ID 190 writes MainTex only, as does ID 191 after it.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 191:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 192:
                // ID 192 binds the six face textures of ID 173 without Tint, Exposure or Rotation.
                // Each face needs its own ref slot.
                material.SetTexture(ShaderSlotMaterial_t_FrontTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_FrontTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BackTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BackTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_LeftTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_LeftTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_RightTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_RightTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_UpTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_UpTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DownTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DownTex].Get(time)));
                break;
            case 193:
                // IDs 193 and 194 each write MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 194:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 195:
                // ID 195 writes ten properties: MainTex, BumpMap, Color, SpecColor, Shininess,
                // Cutoff, Cull, HueVariation, DetailTex and WindQuality. ID 196 is the same list
                // without Cull and DetailTex.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cull, objData.floats[SlotMaterial_f_Cull].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_HueVariation, objData.colors[SlotMaterial_c_HueVariation].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_DetailTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailTex].Get(time)));
                // WindQuality is read as an interpolated float like the others. The code does not
                // round it to a whole level.
                material.SetFloat(ShaderSlotMaterial_f_WindQuality, objData.floats[SlotMaterial_f_WindQuality].GetInterpolated(time));
                break;
            case 196:
                // ID 196 writes eight properties. Cull and DetailTex keep whatever values an
                // earlier ID 195 call left.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_HueVariation, objData.colors[SlotMaterial_c_HueVariation].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_WindQuality, objData.floats[SlotMaterial_f_WindQuality].GetInterpolated(time));
                break;
            case 197:
                // ID 197 writes MainTex, Color, BaseLight, AO, TreeInstanceColor,
                // TreeInstanceScale and SquashAmount. ID 198 has the same seven writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BaseLight, objData.floats[SlotMaterial_f_BaseLight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_AO, objData.floats[SlotMaterial_f_AO].GetInterpolated(time));
                // TreeInstanceColor is written with SetVector from objData.vec4s, not from colors.
                // A recording must store it as a vec4 track at SlotMaterial_v_TreeInstanceColor.
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                break;
            case 198:
                // ID 198 is identical to ID 197.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BaseLight, objData.floats[SlotMaterial_f_BaseLight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_AO, objData.floats[SlotMaterial_f_AO].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                break;
            case 199:
                // ID 199 is ID 197's list with Cutoff added after Color and Occlusion added at the
                // end, nine writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BaseLight, objData.floats[SlotMaterial_f_BaseLight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_AO, objData.floats[SlotMaterial_f_AO].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Occlusion, objData.floats[SlotMaterial_f_Occlusion].GetInterpolated(time));
                break;
            case 200:
                // ID 200 is ID 199 plus HalfOverCutoff, ten writes: one texture, one color, two
                // vectors and six floats.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_BaseLight, objData.floats[SlotMaterial_f_BaseLight].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_AO, objData.floats[SlotMaterial_f_AO].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Occlusion, objData.floats[SlotMaterial_f_Occlusion].GetInterpolated(time));
                // HalfOverCutoff comes from its own float track. Nothing here derives it from the
                // Cutoff written above, so the two reach the material exactly as recorded.
                material.SetFloat(ShaderSlotMaterial_f_HalfOverCutoff, objData.floats[SlotMaterial_f_HalfOverCutoff].GetInterpolated(time));
                break;
            case 201:
                // ID 201 writes nine properties: MainTex, BumpMap, Color, SpecColor, Shininess,
                // the two tree vectors, SquashAmount and GlossMap. ID 204 also binds GlossMap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_GlossMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_GlossMap].Get(time)));
                break;
            case 202:
                // ID 202 writes MainTex, Color, SpecColor, the two tree vectors, SquashAmount,
                // BumpSpecMap and TranslucencyMap. ID 203 keeps only MainTex, SpecColor and the
                // last two textures.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_BumpSpecMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpSpecMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TranslucencyMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TranslucencyMap].Get(time)));
                break;
            case 203:
                // ID 203 writes four properties and no tree vectors. Those keep their earlier
                // values on a reused material.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_BumpSpecMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpSpecMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TranslucencyMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TranslucencyMap].Get(time)));
                break;
            case 204:
                // ID 204 writes eleven properties. ShadowOffset is bound here as a texture through
                // SetTexture, while ID 207 writes a separate float, ShadowOffsetScale.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_BumpMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_GlossMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_GlossMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TranslucencyMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TranslucencyMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_ShadowOffset, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ShadowOffset].Get(time)));
                break;
            case 205:
                // ID 205 writes nine properties, ending with TranslucencyColor,
                // TranslucencyViewDependency and ShadowStrength. ID 206 adds ShadowTex after
                // Color.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_TranslucencyColor, objData.colors[SlotMaterial_c_TranslucencyColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TranslucencyViewDependency, objData.floats[SlotMaterial_f_TranslucencyViewDependency].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShadowStrength, objData.floats[SlotMaterial_f_ShadowStrength].GetInterpolated(time));
                break;
            case 206:
                // ID 206 is ID 205 with ShadowTex bound, ten writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ShadowTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ShadowTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_TranslucencyColor, objData.colors[SlotMaterial_c_TranslucencyColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TranslucencyViewDependency, objData.floats[SlotMaterial_f_TranslucencyViewDependency].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShadowStrength, objData.floats[SlotMaterial_f_ShadowStrength].GetInterpolated(time));
                break;
            case 207:
                // ID 207 is ID 206 with BumpSpecMap and TranslucencyMap added before the
                // translucency values and ShadowOffsetScale added last, 13 writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_ShadowTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_ShadowTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceColor, objData.vec4s[SlotMaterial_v_TreeInstanceColor].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_TreeInstanceScale, objData.vec4s[SlotMaterial_v_TreeInstanceScale].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_SquashAmount, objData.floats[SlotMaterial_f_SquashAmount].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_BumpSpecMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpSpecMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TranslucencyMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TranslucencyMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_TranslucencyColor, objData.colors[SlotMaterial_c_TranslucencyColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TranslucencyViewDependency, objData.floats[SlotMaterial_f_TranslucencyViewDependency].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShadowStrength, objData.floats[SlotMaterial_f_ShadowStrength].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ShadowOffsetScale, objData.floats[SlotMaterial_f_ShadowOffsetScale].GetInterpolated(time));
                break;
            case 208:
                // ID 208 writes MainTex, Cutoff, HalfOverCutoff, BumpSpecMap, TranslucencyMap,
                // TranslucencyColor and TranslucencyViewDependency. It writes no tree vectors or
                // SquashAmount. As in ID 200, the two cutoff floats come from independent tracks.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_HalfOverCutoff, objData.floats[SlotMaterial_f_HalfOverCutoff].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_BumpSpecMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_BumpSpecMap].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_TranslucencyMap, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_TranslucencyMap].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_TranslucencyColor, objData.colors[SlotMaterial_c_TranslucencyColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_TranslucencyViewDependency, objData.floats[SlotMaterial_f_TranslucencyViewDependency].GetInterpolated(time));
                break;
            case 209:
                // ID 209 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 210:
                // ID 210 writes MainTex, Cutoff, WavingTint and the vector WaveAndDistance. ID 211
                // has the same four writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_WavingTint, objData.colors[SlotMaterial_c_WavingTint].GetInterpolated(time));
                // WaveAndDistance comes from its recorded vec4 track at time, not from the time
                // argument.
                material.SetVector(ShaderSlotMaterial_v_WaveAndDistance, objData.vec4s[SlotMaterial_v_WaveAndDistance].GetInterpolated(time));
                break;
            case 211:
                // ID 211 is identical to ID 210.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_WavingTint, objData.colors[SlotMaterial_c_WavingTint].GetInterpolated(time));
                material.SetVector(ShaderSlotMaterial_v_WaveAndDistance, objData.vec4s[SlotMaterial_v_WaveAndDistance].GetInterpolated(time));
                break;
            case 212:
                // ID 212 binds nine textures: Control, Splat3 down to Splat0, then Normal3 down to
                // Normal0. It writes no numbers and no MainTex. The same nine writes in the same
                // descending order appear in IDs 213, 214, 216, 217 and 219.
                material.SetTexture(ShaderSlotMaterial_t_Control, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Control].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat0].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal0].Get(time)));
                break;
            case 213:
                // ID 213 puts MainTex and Color in front of the nine splat textures, eleven
                // writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Control, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Control].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat0].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal0].Get(time)));
                break;
            case 214:
                // ID 214 puts SpecColor and Shininess in front of the nine splat textures, eleven
                // writes. It binds no MainTex.
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Control, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Control].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat0].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal0].Get(time)));
                break;
            case 215:
                // ID 215 repeats ID 118's MainTex, Color, SpecColor and Shininess.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                break;
            case 216:
                // ID 216 puts MainTex, Color, SpecColor and Shininess in front of the nine splat
                // textures, thirteen writes.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_SpecColor, objData.colors[SlotMaterial_c_SpecColor].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Control, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Control].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat0].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal0].Get(time)));
                break;
            case 217:
                // ID 217 binds the nine splat textures and then writes eight floats, Metallic0 to
                // Metallic3 and Smoothness0 to Smoothness3, 17 writes. ID 219 is the same list
                // with MainTex and Color in front.
                material.SetTexture(ShaderSlotMaterial_t_Control, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Control].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat0].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal0].Get(time)));
                // The four Metallic and four Smoothness values each have their own track, so one
                // recorded object needs eight separate float slots for this ID.
                material.SetFloat(ShaderSlotMaterial_f_Metallic0, objData.floats[SlotMaterial_f_Metallic0].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Metallic1, objData.floats[SlotMaterial_f_Metallic1].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Metallic2, objData.floats[SlotMaterial_f_Metallic2].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Metallic3, objData.floats[SlotMaterial_f_Metallic3].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Smoothness0, objData.floats[SlotMaterial_f_Smoothness0].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Smoothness1, objData.floats[SlotMaterial_f_Smoothness1].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Smoothness2, objData.floats[SlotMaterial_f_Smoothness2].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Smoothness3, objData.floats[SlotMaterial_f_Smoothness3].GetInterpolated(time));
                break;
            case 218:
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                // ID 218 writes MainTex, Color and MetallicTex. MetallicTex is a different
                // constant from MetallicGlossMap in ID 175.
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_MetallicTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MetallicTex].Get(time)));
                break;
            case 219:
                // ID 219 writes 19 properties: MainTex and Color plus ID 217's 17.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Control, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Control].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Splat0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Splat0].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal3, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal3].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal2, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal2].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal1, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal1].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_Normal0, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Normal0].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Metallic0, objData.floats[SlotMaterial_f_Metallic0].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Metallic1, objData.floats[SlotMaterial_f_Metallic1].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Metallic2, objData.floats[SlotMaterial_f_Metallic2].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Metallic3, objData.floats[SlotMaterial_f_Metallic3].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Smoothness0, objData.floats[SlotMaterial_f_Smoothness0].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Smoothness1, objData.floats[SlotMaterial_f_Smoothness1].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Smoothness2, objData.floats[SlotMaterial_f_Smoothness2].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Smoothness3, objData.floats[SlotMaterial_f_Smoothness3].GetInterpolated(time));
                break;
            case 220:
                // ID 220 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 221:
                // ID 221 writes MainTex, Color, the stencil block and UseUIAlphaClip, nine writes.
                // IDs 222, 229 and 231 have the same list, and IDs 223 to 228 and 230 extend it.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                break;
            case 222:
                // ID 222 is identical to ID 221.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                break;
            case 223:
                // ID 223 adds Shininess before UseUIAlphaClip and then Specular and MainBump,
                // twelve writes. Specular is a color constant of its own, and MainBump is a
                // texture slot distinct from BumpMap.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_Specular, objData.colors[SlotMaterial_c_Specular].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_MainBump, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainBump].Get(time)));
                break;
            case 224:
                // ID 224 writes 15 properties: ID 223's list with DetailTex before Specular, and
                // DetailBump and the float Strength after MainBump.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_DetailTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Specular, objData.colors[SlotMaterial_c_Specular].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_MainBump, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainBump].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DetailBump, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailBump].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Strength, objData.floats[SlotMaterial_f_Strength].GetInterpolated(time));
                break;
            case 225:
                // ID 225 writes 14 properties: ID 223's list with the texture Mask before Specular
                // and the float Focus after MainBump.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Mask, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Mask].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Specular, objData.colors[SlotMaterial_c_Specular].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_MainBump, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainBump].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Focus, objData.floats[SlotMaterial_f_Focus].GetInterpolated(time));
                break;
            case 226:
                // ID 226 writes 17 properties: ID 225's list with DetailMask and DetailTex after
                // Mask and DetailBump after MainBump. It binds six textures in all.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Shininess, objData.floats[SlotMaterial_f_Shininess].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_Mask, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_Mask].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DetailMask, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailMask].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DetailTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Specular, objData.colors[SlotMaterial_c_Specular].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_MainBump, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainBump].Get(time)));
                material.SetTexture(ShaderSlotMaterial_t_DetailBump, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailBump].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Focus, objData.floats[SlotMaterial_f_Focus].GetInterpolated(time));
                break;
            case 227:
                // ID 227 writes ten properties: ID 221's list plus Specular. It writes no
                // Shininess.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                material.SetColor(ShaderSlotMaterial_c_Specular, objData.colors[SlotMaterial_c_Specular].GetInterpolated(time));
                break;
            case 228:
                // ID 228 writes eleven properties: ID 221's list plus DetailTex and Strength. ID
                // 230 has the same eleven.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_DetailTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Strength, objData.floats[SlotMaterial_f_Strength].GetInterpolated(time));
                break;
            case 229:
                // ID 229 is identical to ID 221.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                break;
            case 230:
                // ID 230 is identical to ID 228.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                material.SetTexture(ShaderSlotMaterial_t_DetailTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_DetailTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Strength, objData.floats[SlotMaterial_f_Strength].GetInterpolated(time));
                break;
            case 231:
                // ID 231 is identical to ID 221.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilComp, objData.floats[SlotMaterial_f_StencilComp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_Stencil, objData.floats[SlotMaterial_f_Stencil].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilOp, objData.floats[SlotMaterial_f_StencilOp].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilWriteMask, objData.floats[SlotMaterial_f_StencilWriteMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_StencilReadMask, objData.floats[SlotMaterial_f_StencilReadMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_ColorMask, objData.floats[SlotMaterial_f_ColorMask].GetInterpolated(time));
                material.SetFloat(ShaderSlotMaterial_f_UseUIAlphaClip, objData.floats[SlotMaterial_f_UseUIAlphaClip].GetInterpolated(time));
                break;
            case 232:
                // ID 232 writes MainTex only.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
            case 233:
                // ID 233 writes MainTex and Cutoff.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                material.SetFloat(ShaderSlotMaterial_f_Cutoff, objData.floats[SlotMaterial_f_Cutoff].GetInterpolated(time));
                break;
            case 234:
                // ID 234 writes only Color, like IDs 6 and 181.
                material.SetColor(ShaderSlotMaterial_c_Color, objData.colors[SlotMaterial_c_Color].GetInterpolated(time));
                break;
            case 235:
                // ID 235 is the highest ID with a case. It writes MainTex only, and any larger
                // value leaves the switch with the material unchanged.
                material.SetTexture(ShaderSlotMaterial_t_MainTex, ReplaySystem.GetTexture(objData.refs[SlotMaterial_t_MainTex].Get(time)));
                break;
        }
    }

}
