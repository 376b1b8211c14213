public partial class ReplayShaderInfo
{
    /// <summary>
    /// Sets up two parallel sets of static lookups for 241 material properties. The first run
    /// registers each property with ReplaySystem under "Material/" plus the field's suffix. It uses
    /// SetupDataPositionFloat, Ref, Color or Vec4 according to the suffix's tag letter f, t, c or
    /// v. The second run passes the same suffix, minus its tag letter, to Shader.PropertyToID and
    /// stores the result in the matching ShaderSlotMaterial field. Both runs list the properties in
    /// the same order, so each SlotMaterial field has a partner with the same suffix. No assignment
    /// here reads a field set earlier in the method.
    /// </summary>
    public static void Init()
    {
        // Every registration call has this shape. The path is "Material/" plus the field's suffix,
        // so SlotMaterial_f_BumpAmt is registered as "Material/f_BumpAmt", and null is passed as
        // the second argument. The path string and the field name are separate literals kept in
        // step by hand. Renaming either one leaves the other unchanged, so a rename has to edit
        // both, and also the matching PropertyToID line in the second half.
        SlotMaterial_f_BumpAmt = ReplaySystem.SetupDataPositionFloat("Material/f_BumpAmt", null);

        // The t_ tag pairs with SetupDataPositionRef instead of the Float variant. Nothing derives
        // the method from the tag, because each line names its method directly. A new entry whose
        // tag and method disagree would still compile and register under whichever variant was
        // written.
        SlotMaterial_t_MainTex = ReplaySystem.SetupDataPositionRef("Material/t_MainTex", null);

        SlotMaterial_t_BumpMap = ReplaySystem.SetupDataPositionRef("Material/t_BumpMap", null);

        SlotMaterial_t_GrainTex = ReplaySystem.SetupDataPositionRef("Material/t_GrainTex", null);

        SlotMaterial_t_ScratchTex = ReplaySystem.SetupDataPositionRef("Material/t_ScratchTex", null);

        // This is the first c_ entry, registered through SetupDataPositionColor. The tag letter
        // stays inside the path, so "Material/c_Color" is a key of its own. It could not coincide
        // with an f_ or v_ entry of the same base name. That matters where a base name is reused,
        // as with c_Emission and f_Emission further down.
        SlotMaterial_c_Color = ReplaySystem.SetupDataPositionColor("Material/c_Color", null);

        SlotMaterial_t_ToonShade = ReplaySystem.SetupDataPositionRef("Material/t_ToonShade", null);

        // TapMedium, TapLow and TapHigh are three separate Ref registrations, one path each. The
        // PropertyToID half of this method lists the same names in the same sequence, which keeps
        // each Slot field and its ShaderSlot partner at matching positions. No statement here
        // depends on that sequence, but keeping it makes an entry without a partner easy to spot.
        SlotMaterial_t_TapMedium = ReplaySystem.SetupDataPositionRef("Material/t_TapMedium", null);

        SlotMaterial_t_TapLow = ReplaySystem.SetupDataPositionRef("Material/t_TapLow", null);

        SlotMaterial_t_TapHigh = ReplaySystem.SetupDataPositionRef("Material/t_TapHigh", null);

        SlotMaterial_f_DiffusePower = ReplaySystem.SetupDataPositionFloat("Material/f_DiffusePower", null);

        // StencilComp, Stencil, StencilOp, StencilWriteMask, StencilReadMask and the ColorMask
        // entry after them all use the Float variant. The method treats them like any other f_
        // name. Each gets a path here and, in the second half, an ID for the name after the tag,
        // such as "_StencilComp" for f_StencilComp.
        SlotMaterial_f_StencilComp = ReplaySystem.SetupDataPositionFloat("Material/f_StencilComp", null);

        SlotMaterial_f_Stencil = ReplaySystem.SetupDataPositionFloat("Material/f_Stencil", null);

        SlotMaterial_f_StencilOp = ReplaySystem.SetupDataPositionFloat("Material/f_StencilOp", null);

        SlotMaterial_f_StencilWriteMask = ReplaySystem.SetupDataPositionFloat("Material/f_StencilWriteMask", null);

        SlotMaterial_f_StencilReadMask = ReplaySystem.SetupDataPositionFloat("Material/f_StencilReadMask", null);

        SlotMaterial_f_ColorMask = ReplaySystem.SetupDataPositionFloat("Material/f_ColorMask", null);

        SlotMaterial_t_EdgeTex = ReplaySystem.SetupDataPositionRef("Material/t_EdgeTex", null);

        SlotMaterial_t_ColorBuffer = ReplaySystem.SetupDataPositionRef("Material/t_ColorBuffer", null);

        SlotMaterial_t_Skybox = ReplaySystem.SetupDataPositionRef("Material/t_Skybox", null);

        SlotMaterial_t_RgbTex = ReplaySystem.SetupDataPositionRef("Material/t_RgbTex", null);

        SlotMaterial_t_ZCurve = ReplaySystem.SetupDataPositionRef("Material/t_ZCurve", null);

        SlotMaterial_t_RgbDepthTex = ReplaySystem.SetupDataPositionRef("Material/t_RgbDepthTex", null);

        SlotMaterial_t_FaceTex = ReplaySystem.SetupDataPositionRef("Material/t_FaceTex", null);

        // Each UV speed axis is its own Float registration, "Material/f_FaceUVSpeedX" and
        // "Material/f_FaceUVSpeedY", rather than one Vec4 entry. Changing how these values are
        // grouped would have to touch both lines here and both matching PropertyToID lines below.
        SlotMaterial_f_FaceUVSpeedX = ReplaySystem.SetupDataPositionFloat("Material/f_FaceUVSpeedX", null);

        SlotMaterial_f_FaceUVSpeedY = ReplaySystem.SetupDataPositionFloat("Material/f_FaceUVSpeedY", null);

        SlotMaterial_c_FaceColor = ReplaySystem.SetupDataPositionColor("Material/c_FaceColor", null);

        SlotMaterial_f_FaceDilate = ReplaySystem.SetupDataPositionFloat("Material/f_FaceDilate", null);

        SlotMaterial_c_OutlineColor = ReplaySystem.SetupDataPositionColor("Material/c_OutlineColor", null);

        SlotMaterial_t_OutlineTex = ReplaySystem.SetupDataPositionRef("Material/t_OutlineTex", null);

        SlotMaterial_f_OutlineUVSpeedX = ReplaySystem.SetupDataPositionFloat("Material/f_OutlineUVSpeedX", null);

        SlotMaterial_f_OutlineUVSpeedY = ReplaySystem.SetupDataPositionFloat("Material/f_OutlineUVSpeedY", null);

        SlotMaterial_f_OutlineWidth = ReplaySystem.SetupDataPositionFloat("Material/f_OutlineWidth", null);

        SlotMaterial_f_OutlineSoftness = ReplaySystem.SetupDataPositionFloat("Material/f_OutlineSoftness", null);

        SlotMaterial_f_Bevel = ReplaySystem.SetupDataPositionFloat("Material/f_Bevel", null);

        SlotMaterial_f_BevelOffset = ReplaySystem.SetupDataPositionFloat("Material/f_BevelOffset", null);

        SlotMaterial_f_BevelWidth = ReplaySystem.SetupDataPositionFloat("Material/f_BevelWidth", null);

        SlotMaterial_f_BevelClamp = ReplaySystem.SetupDataPositionFloat("Material/f_BevelClamp", null);

        SlotMaterial_f_BevelRoundness = ReplaySystem.SetupDataPositionFloat("Material/f_BevelRoundness", null);

        SlotMaterial_f_BumpOutline = ReplaySystem.SetupDataPositionFloat("Material/f_BumpOutline", null);

        SlotMaterial_f_BumpFace = ReplaySystem.SetupDataPositionFloat("Material/f_BumpFace", null);

        SlotMaterial_c_ReflectFaceColor = ReplaySystem.SetupDataPositionColor("Material/c_ReflectFaceColor", null);

        SlotMaterial_c_ReflectOutlineColor = ReplaySystem.SetupDataPositionColor("Material/c_ReflectOutlineColor", null);

        SlotMaterial_t_Cube = ReplaySystem.SetupDataPositionRef("Material/t_Cube", null);

        // This is the first v_ entry; the v tag pairs with SetupDataPositionVec4. Eight names in
        // this method carry that tag: EnvMatrixRotation, MaskCoord, ClipRect, ReferencePoint,
        // FXTime, TreeInstanceColor, TreeInstanceScale and WaveAndDistance. Every other entry goes
        // through the Float, Ref or Color variant.
        SlotMaterial_v_EnvMatrixRotation = ReplaySystem.SetupDataPositionVec4("Material/v_EnvMatrixRotation", null);

        // c_SpecColor begins a run where Color and Float entries alternate with the shininess and
        // glow values. The variant changes line by line with the tag. Moving an entry to another
        // place in this list therefore never changes which call it needs.
        SlotMaterial_c_SpecColor = ReplaySystem.SetupDataPositionColor("Material/c_SpecColor", null);

        SlotMaterial_f_FaceShininess = ReplaySystem.SetupDataPositionFloat("Material/f_FaceShininess", null);

        SlotMaterial_f_OutlineShininess = ReplaySystem.SetupDataPositionFloat("Material/f_OutlineShininess", null);

        SlotMaterial_c_GlowColor = ReplaySystem.SetupDataPositionColor("Material/c_GlowColor", null);

        SlotMaterial_f_GlowOffset = ReplaySystem.SetupDataPositionFloat("Material/f_GlowOffset", null);

        SlotMaterial_f_GlowInner = ReplaySystem.SetupDataPositionFloat("Material/f_GlowInner", null);

        SlotMaterial_f_GlowOuter = ReplaySystem.SetupDataPositionFloat("Material/f_GlowOuter", null);

        SlotMaterial_f_GlowPower = ReplaySystem.SetupDataPositionFloat("Material/f_GlowPower", null);

        SlotMaterial_f_WeightNormal = ReplaySystem.SetupDataPositionFloat("Material/f_WeightNormal", null);

        SlotMaterial_f_WeightBold = ReplaySystem.SetupDataPositionFloat("Material/f_WeightBold", null);

        // f_ShaderFlags goes through the Float variant. This method does no bit arithmetic on it;
        // it only registers the path "Material/f_ShaderFlags" and, later, looks up "_ShaderFlags".
        SlotMaterial_f_ShaderFlags = ReplaySystem.SetupDataPositionFloat("Material/f_ShaderFlags", null);

        // ScaleRatioA, B and C are three independent Float keys told apart only by their last
        // letter. "Material/f_ScaleRatioA" and its shader name "_ScaleRatioA" differ from their
        // siblings in that one character. A copy-and-paste slip while editing this group would
        // register the same path twice.
        SlotMaterial_f_ScaleRatioA = ReplaySystem.SetupDataPositionFloat("Material/f_ScaleRatioA", null);

        SlotMaterial_f_ScaleRatioB = ReplaySystem.SetupDataPositionFloat("Material/f_ScaleRatioB", null);

        SlotMaterial_f_ScaleRatioC = ReplaySystem.SetupDataPositionFloat("Material/f_ScaleRatioC", null);

        SlotMaterial_f_TextureWidth = ReplaySystem.SetupDataPositionFloat("Material/f_TextureWidth", null);

        SlotMaterial_f_TextureHeight = ReplaySystem.SetupDataPositionFloat("Material/f_TextureHeight", null);

        SlotMaterial_f_GradientScale = ReplaySystem.SetupDataPositionFloat("Material/f_GradientScale", null);

        // f_ScaleX and f_ScaleY are different keys from the plain f_Scale registered much later.
        // The shader names "_ScaleX", "_ScaleY" and "_Scale" are three distinct strings, so each
        // resolves to its own ID.
        SlotMaterial_f_ScaleX = ReplaySystem.SetupDataPositionFloat("Material/f_ScaleX", null);

        SlotMaterial_f_ScaleY = ReplaySystem.SetupDataPositionFloat("Material/f_ScaleY", null);

        SlotMaterial_f_PerspectiveFilter = ReplaySystem.SetupDataPositionFloat("Material/f_PerspectiveFilter", null);

        SlotMaterial_f_VertexOffsetX = ReplaySystem.SetupDataPositionFloat("Material/f_VertexOffsetX", null);

        SlotMaterial_f_VertexOffsetY = ReplaySystem.SetupDataPositionFloat("Material/f_VertexOffsetY", null);

        SlotMaterial_t_BlurTex = ReplaySystem.SetupDataPositionRef("Material/t_BlurTex", null);

        SlotMaterial_f_LightAngle = ReplaySystem.SetupDataPositionFloat("Material/f_LightAngle", null);

        SlotMaterial_c_SpecularColor = ReplaySystem.SetupDataPositionColor("Material/c_SpecularColor", null);

        SlotMaterial_f_SpecularPower = ReplaySystem.SetupDataPositionFloat("Material/f_SpecularPower", null);

        SlotMaterial_f_Reflectivity = ReplaySystem.SetupDataPositionFloat("Material/f_Reflectivity", null);

        SlotMaterial_f_Diffuse = ReplaySystem.SetupDataPositionFloat("Material/f_Diffuse", null);

        SlotMaterial_f_Ambient = ReplaySystem.SetupDataPositionFloat("Material/f_Ambient", null);

        // The underlay entries mix variants. The colour goes through SetupDataPositionColor, while
        // the two offsets, the dilate and the softness each go through the Float variant. Each
        // entry follows the tag on its own name rather than the group it sits in.
        SlotMaterial_c_UnderlayColor = ReplaySystem.SetupDataPositionColor("Material/c_UnderlayColor", null);

        SlotMaterial_f_UnderlayOffsetX = ReplaySystem.SetupDataPositionFloat("Material/f_UnderlayOffsetX", null);

        SlotMaterial_f_UnderlayOffsetY = ReplaySystem.SetupDataPositionFloat("Material/f_UnderlayOffsetY", null);

        SlotMaterial_f_UnderlayDilate = ReplaySystem.SetupDataPositionFloat("Material/f_UnderlayDilate", null);

        SlotMaterial_f_UnderlaySoftness = ReplaySystem.SetupDataPositionFloat("Material/f_UnderlaySoftness", null);

        // MaskCoord and ClipRect are Vec4 registrations, while the MaskSoftnessX and MaskSoftnessY
        // entries right after them are Float. Only the tag letter in each name tells which call an
        // entry uses.
        SlotMaterial_v_MaskCoord = ReplaySystem.SetupDataPositionVec4("Material/v_MaskCoord", null);

        SlotMaterial_v_ClipRect = ReplaySystem.SetupDataPositionVec4("Material/v_ClipRect", null);

        SlotMaterial_f_MaskSoftnessX = ReplaySystem.SetupDataPositionFloat("Material/f_MaskSoftnessX", null);

        SlotMaterial_f_MaskSoftnessY = ReplaySystem.SetupDataPositionFloat("Material/f_MaskSoftnessY", null);

        SlotMaterial_t_FgOverlap = ReplaySystem.SetupDataPositionRef("Material/t_FgOverlap", null);

        SlotMaterial_t_LowRez = ReplaySystem.SetupDataPositionRef("Material/t_LowRez", null);

        SlotMaterial_f_Shininess = ReplaySystem.SetupDataPositionFloat("Material/f_Shininess", null);

        SlotMaterial_f_EdgeLength = ReplaySystem.SetupDataPositionFloat("Material/f_EdgeLength", null);

        SlotMaterial_f_Smoothness = ReplaySystem.SetupDataPositionFloat("Material/f_Smoothness", null);

        SlotMaterial_f_AccumOrig = ReplaySystem.SetupDataPositionFloat("Material/f_AccumOrig", null);

        SlotMaterial_t_Bloom = ReplaySystem.SetupDataPositionRef("Material/t_Bloom", null);

        // fPixelSnap breaks the usual tag-underscore form, because the tag f is followed directly
        // by the name. The path is still the field suffix, "Material/fPixelSnap". The shader name
        // later drops only the f, giving "PixelSnap" with no leading underscore, unlike "_BumpAmt"
        // from f_BumpAmt.
        SlotMaterial_fPixelSnap = ReplaySystem.SetupDataPositionFloat("Material/fPixelSnap", null);

        SlotMaterial_t_BlurredColor = ReplaySystem.SetupDataPositionRef("Material/t_BlurredColor", null);

        SlotMaterial_t_FgCocMask = ReplaySystem.SetupDataPositionRef("Material/t_FgCocMask", null);

        SlotMaterial_t_DistortTex = ReplaySystem.SetupDataPositionRef("Material/t_DistortTex", null);

        SlotMaterial_f_DistortStrength = ReplaySystem.SetupDataPositionFloat("Material/f_DistortStrength", null);

        SlotMaterial_t_MainTexBlurred = ReplaySystem.SetupDataPositionRef("Material/t_MainTexBlurred", null);

        SlotMaterial_t_AdaptTex = ReplaySystem.SetupDataPositionRef("Material/t_AdaptTex", null);

        SlotMaterial_c_AuraColor = ReplaySystem.SetupDataPositionColor("Material/c_AuraColor", null);

        SlotMaterial_v_ReferencePoint = ReplaySystem.SetupDataPositionVec4("Material/v_ReferencePoint", null);

        SlotMaterial_f_DistortAmplitude = ReplaySystem.SetupDataPositionFloat("Material/f_DistortAmplitude", null);

        SlotMaterial_f_DistortFrequency = ReplaySystem.SetupDataPositionFloat("Material/f_DistortFrequency", null);

        SlotMaterial_f_AmplitudeDistance = ReplaySystem.SetupDataPositionFloat("Material/f_AmplitudeDistance", null);

        SlotMaterial_v_FXTime = ReplaySystem.SetupDataPositionVec4("Material/v_FXTime", null);

        // f_Outline is registered as its own Float key, separate from f_OutlineWidth,
        // f_OutlineSoftness, f_OutlineShininess and c_OutlineColor above. Its shader name
        // "_Outline" is likewise a different string from "_OutlineWidth" and gets its own ID.
        SlotMaterial_f_Outline = ReplaySystem.SetupDataPositionFloat("Material/f_Outline", null);

        // TapLowBackground and TapLowForeground extend the TapLow name, but they are separate Ref
        // keys from t_TapLow. Each has its own path here and its own shader name in the second
        // half.
        SlotMaterial_t_TapLowBackground = ReplaySystem.SetupDataPositionRef("Material/t_TapLowBackground", null);

        SlotMaterial_t_TapLowForeground = ReplaySystem.SetupDataPositionRef("Material/t_TapLowForeground", null);

        SlotMaterial_f_Angle = ReplaySystem.SetupDataPositionFloat("Material/f_Angle", null);

        SlotMaterial_t_RandomTexture = ReplaySystem.SetupDataPositionRef("Material/t_RandomTexture", null);

        SlotMaterial_t_SSAO = ReplaySystem.SetupDataPositionRef("Material/t_SSAO", null);

        // f_UseUIAlphaClip is registered through the Float variant. This method uses no variant
        // besides Float, Ref, Color and Vec4, so every f_-tagged entry is set up the same way
        // whatever it is used for.
        SlotMaterial_f_UseUIAlphaClip = ReplaySystem.SetupDataPositionFloat("Material/f_UseUIAlphaClip", null);

        SlotMaterial_t_HrDepthTex = ReplaySystem.SetupDataPositionRef("Material/t_HrDepthTex", null);

        SlotMaterial_t_LrDepthTex = ReplaySystem.SetupDataPositionRef("Material/t_LrDepthTex", null);

        SlotMaterial_t_MaskTex = ReplaySystem.SetupDataPositionRef("Material/t_MaskTex", null);

        // t_Ramp here and t_RampTex further down are two separate Ref registrations, with paths
        // "Material/t_Ramp" and "Material/t_RampTex". Removing one does not affect the other.
        SlotMaterial_t_Ramp = ReplaySystem.SetupDataPositionRef("Material/t_Ramp", null);

        SlotMaterial_t_Source = ReplaySystem.SetupDataPositionRef("Material/t_Source", null);

        SlotMaterial_t_NoiseTex = ReplaySystem.SetupDataPositionRef("Material/t_NoiseTex", null);

        SlotMaterial_t_VelTex = ReplaySystem.SetupDataPositionRef("Material/t_VelTex", null);

        SlotMaterial_t_NeighbourMaxTex = ReplaySystem.SetupDataPositionRef("Material/t_NeighbourMaxTex", null);

        SlotMaterial_t_RemapTex = ReplaySystem.SetupDataPositionRef("Material/t_RemapTex", null);

        // The remap entries use three variants in four lines. RemapTex and RemapStrengthMask go
        // through Ref, RemapStrength through Float and RemapColorModulation through Color, each
        // chosen by its own tag. c_RemapColor, registered later, is yet another Color key.
        SlotMaterial_f_RemapStrength = ReplaySystem.SetupDataPositionFloat("Material/f_RemapStrength", null);

        SlotMaterial_t_RemapStrengthMask = ReplaySystem.SetupDataPositionRef("Material/t_RemapStrengthMask", null);

        SlotMaterial_c_RemapColorModulation = ReplaySystem.SetupDataPositionColor("Material/c_RemapColorModulation", null);

        SlotMaterial_t_ShadowTex = ReplaySystem.SetupDataPositionRef("Material/t_ShadowTex", null);

        SlotMaterial_t_FalloffTex = ReplaySystem.SetupDataPositionRef("Material/t_FalloffTex", null);

        SlotMaterial_t_NonBlurredTex = ReplaySystem.SetupDataPositionRef("Material/t_NonBlurredTex", null);

        SlotMaterial_t_EffectTex = ReplaySystem.SetupDataPositionRef("Material/t_EffectTex", null);

        SlotMaterial_f_TimeDisplacement = ReplaySystem.SetupDataPositionFloat("Material/f_TimeDisplacement", null);

        SlotMaterial_t_RampTex = ReplaySystem.SetupDataPositionRef("Material/t_RampTex", null);

        SlotMaterial_t_CurTex = ReplaySystem.SetupDataPositionRef("Material/t_CurTex", null);

        // t_Mask is distinct from t_MaskTex above and t_DetailMask below. All three are Ref
        // registrations, and their shader names "_Mask", "_MaskTex" and "_DetailMask" each map to
        // a separate ID.
        SlotMaterial_t_Mask = ReplaySystem.SetupDataPositionRef("Material/t_Mask", null);

        SlotMaterial_t_VignetteTex = ReplaySystem.SetupDataPositionRef("Material/t_VignetteTex", null);

        SlotMaterial_t_SmallTex = ReplaySystem.SetupDataPositionRef("Material/t_SmallTex", null);

        SlotMaterial_t_Curve = ReplaySystem.SetupDataPositionRef("Material/t_Curve", null);

        SlotMaterial_c_RemapColor = ReplaySystem.SetupDataPositionColor("Material/c_RemapColor", null);

        SlotMaterial_t_Overlay = ReplaySystem.SetupDataPositionRef("Material/t_Overlay", null);

        // fSaturation and fValue follow the same no-underscore form as fPixelSnap. They give the
        // paths "Material/fSaturation" and "Material/fValue" and, in the second half, the shader
        // names "Saturation" and "Value" without a leading underscore.
        SlotMaterial_fSaturation = ReplaySystem.SetupDataPositionFloat("Material/fSaturation", null);

        // fValue and the f_value entry registered later are different keys. The paths
        // "Material/fValue" and "Material/f_value" differ, and so do the shader names "Value" and
        // "_value", so each field resolves through its own name.
        SlotMaterial_fValue = ReplaySystem.SetupDataPositionFloat("Material/fValue", null);

        SlotMaterial_f_Parallax = ReplaySystem.SetupDataPositionFloat("Material/f_Parallax", null);

        SlotMaterial_t_ParallaxMap = ReplaySystem.SetupDataPositionRef("Material/t_ParallaxMap", null);

        SlotMaterial_f_EdgeThresholdMin = ReplaySystem.SetupDataPositionFloat("Material/f_EdgeThresholdMin", null);

        SlotMaterial_f_EdgeThreshold = ReplaySystem.SetupDataPositionFloat("Material/f_EdgeThreshold", null);

        SlotMaterial_f_EdgeSharpness = ReplaySystem.SetupDataPositionFloat("Material/f_EdgeSharpness", null);

        // f_Cutoff and the later f_HalfOverCutoff are separate Float keys. This method derives
        // neither value from the other; each is only registered under its own path.
        SlotMaterial_f_Cutoff = ReplaySystem.SetupDataPositionFloat("Material/f_Cutoff", null);

        // SrcBlend, DstBlend, ZWrite, ZTest, Cull and ZBias all go through the Float variant like
        // every f_ name. The method handles them exactly as it handles the shading values above
        // them.
        SlotMaterial_f_SrcBlend = ReplaySystem.SetupDataPositionFloat("Material/f_SrcBlend", null);

        SlotMaterial_f_DstBlend = ReplaySystem.SetupDataPositionFloat("Material/f_DstBlend", null);

        SlotMaterial_f_ZWrite = ReplaySystem.SetupDataPositionFloat("Material/f_ZWrite", null);

        SlotMaterial_f_ZTest = ReplaySystem.SetupDataPositionFloat("Material/f_ZTest", null);

        SlotMaterial_f_Cull = ReplaySystem.SetupDataPositionFloat("Material/f_Cull", null);

        SlotMaterial_f_ZBias = ReplaySystem.SetupDataPositionFloat("Material/f_ZBias", null);

        SlotMaterial_t_ShadowMapTexture = ReplaySystem.SetupDataPositionRef("Material/t_ShadowMapTexture", null);

        // c_Emission and f_Emission share the base name Emission but are registered as two
        // separate keys. "Material/c_Emission" goes through the Color variant and
        // "Material/f_Emission" through the Float variant. They stay apart because the tag letter
        // is kept in the path.
        SlotMaterial_c_Emission = ReplaySystem.SetupDataPositionColor("Material/c_Emission", null);

        SlotMaterial_f_Emission = ReplaySystem.SetupDataPositionFloat("Material/f_Emission", null);

        SlotMaterial_t_DecalTex = ReplaySystem.SetupDataPositionRef("Material/t_DecalTex", null);

        SlotMaterial_t_Illum = ReplaySystem.SetupDataPositionRef("Material/t_Illum", null);

        // LightTexture0 and LightTextureB0 differ by one letter. They are separate Ref keys, and
        // their shader names "_LightTexture0" and "_LightTextureB0" are separate strings.
        SlotMaterial_t_LightTexture0 = ReplaySystem.SetupDataPositionRef("Material/t_LightTexture0", null);

        SlotMaterial_t_LightTextureB0 = ReplaySystem.SetupDataPositionRef("Material/t_LightTextureB0", null);

        SlotMaterial_t_LightMap = ReplaySystem.SetupDataPositionRef("Material/t_LightMap", null);

        SlotMaterial_t_Detail = ReplaySystem.SetupDataPositionRef("Material/t_Detail", null);

        SlotMaterial_c_TintColor = ReplaySystem.SetupDataPositionColor("Material/c_TintColor", null);

        SlotMaterial_f_InvFade = ReplaySystem.SetupDataPositionFloat("Material/f_InvFade", null);

        SlotMaterial_c_EmisColor = ReplaySystem.SetupDataPositionColor("Material/c_EmisColor", null);

        SlotMaterial_c_ReflectColor = ReplaySystem.SetupDataPositionColor("Material/c_ReflectColor", null);

        // c_Tint is one of four tint-like Color keys, along with c_TintColor above and c_SkyTint
        // and c_WavingTint below. Each has its own path and its own shader name, so registering
        // one does not register the others.
        SlotMaterial_c_Tint = ReplaySystem.SetupDataPositionColor("Material/c_Tint", null);

        SlotMaterial_f_Exposure = ReplaySystem.SetupDataPositionFloat("Material/f_Exposure", null);

        SlotMaterial_f_Rotation = ReplaySystem.SetupDataPositionFloat("Material/f_Rotation", null);

        SlotMaterial_t_Tex = ReplaySystem.SetupDataPositionRef("Material/t_Tex", null);

        SlotMaterial_f_SunDisk = ReplaySystem.SetupDataPositionFloat("Material/f_SunDisk", null);

        SlotMaterial_f_SunSize = ReplaySystem.SetupDataPositionFloat("Material/f_SunSize", null);

        SlotMaterial_f_AtmosphereThickness = ReplaySystem.SetupDataPositionFloat("Material/f_AtmosphereThickness", null);

        SlotMaterial_c_SkyTint = ReplaySystem.SetupDataPositionColor("Material/c_SkyTint", null);

        SlotMaterial_c_GroundColor = ReplaySystem.SetupDataPositionColor("Material/c_GroundColor", null);

        // Six directional Ref keys follow in the order Front, Back, Left, Right, Up, Down. The
        // PropertyToID half repeats exactly that order, from "_FrontTex" through "_DownTex".
        SlotMaterial_t_FrontTex = ReplaySystem.SetupDataPositionRef("Material/t_FrontTex", null);

        SlotMaterial_t_BackTex = ReplaySystem.SetupDataPositionRef("Material/t_BackTex", null);

        SlotMaterial_t_LeftTex = ReplaySystem.SetupDataPositionRef("Material/t_LeftTex", null);

        SlotMaterial_t_RightTex = ReplaySystem.SetupDataPositionRef("Material/t_RightTex", null);

        SlotMaterial_t_UpTex = ReplaySystem.SetupDataPositionRef("Material/t_UpTex", null);

        SlotMaterial_t_DownTex = ReplaySystem.SetupDataPositionRef("Material/t_DownTex", null);

        // f_Glossiness and f_Metallic are single Float keys. The numbered f_Metallic0 to
        // f_Metallic3 and the separate t_MetallicGlossMap and t_MetallicTex entries are registered
        // independently, so "Material/f_Metallic" never stands in for any of them.
        SlotMaterial_f_Glossiness = ReplaySystem.SetupDataPositionFloat("Material/f_Glossiness", null);

        SlotMaterial_f_Metallic = ReplaySystem.SetupDataPositionFloat("Material/f_Metallic", null);

        SlotMaterial_t_MetallicGlossMap = ReplaySystem.SetupDataPositionRef("Material/t_MetallicGlossMap", null);

        SlotMaterial_f_BumpScale = ReplaySystem.SetupDataPositionFloat("Material/f_BumpScale", null);

        SlotMaterial_f_OcclusionStrength = ReplaySystem.SetupDataPositionFloat("Material/f_OcclusionStrength", null);

        SlotMaterial_t_OcclusionMap = ReplaySystem.SetupDataPositionRef("Material/t_OcclusionMap", null);

        SlotMaterial_c_EmissionColor = ReplaySystem.SetupDataPositionColor("Material/c_EmissionColor", null);

        SlotMaterial_t_EmissionMap = ReplaySystem.SetupDataPositionRef("Material/t_EmissionMap", null);

        SlotMaterial_t_DetailMask = ReplaySystem.SetupDataPositionRef("Material/t_DetailMask", null);

        SlotMaterial_t_DetailAlbedoMap = ReplaySystem.SetupDataPositionRef("Material/t_DetailAlbedoMap", null);

        SlotMaterial_f_DetailNormalMapScale = ReplaySystem.SetupDataPositionFloat("Material/f_DetailNormalMapScale", null);

        SlotMaterial_t_DetailNormalMap = ReplaySystem.SetupDataPositionRef("Material/t_DetailNormalMap", null);

        // f_UVSec and f_Mode are ordinary Float registrations. This method neither limits nor
        // checks their values; it only registers their paths.
        SlotMaterial_f_UVSec = ReplaySystem.SetupDataPositionFloat("Material/f_UVSec", null);

        SlotMaterial_f_Mode = ReplaySystem.SetupDataPositionFloat("Material/f_Mode", null);

        SlotMaterial_t_SpecGlossMap = ReplaySystem.SetupDataPositionRef("Material/t_SpecGlossMap", null);

        // t_TexA and t_TexB are separate Ref keys from the plain t_Tex registered earlier. The
        // three shader names "_Tex", "_TexA" and "_TexB" are distinct.
        SlotMaterial_t_TexA = ReplaySystem.SetupDataPositionRef("Material/t_TexA", null);

        SlotMaterial_t_TexB = ReplaySystem.SetupDataPositionRef("Material/t_TexB", null);

        // f_value, with a lowercase v and an underscore, registers "Material/f_value" and later
        // resolves "_value". Apart from the similar spelling, it has no connection to the fValue
        // entry above.
        SlotMaterial_f_value = ReplaySystem.SetupDataPositionFloat("Material/f_value", null);

        SlotMaterial_f_Texel = ReplaySystem.SetupDataPositionFloat("Material/f_Texel", null);

        SlotMaterial_f_Level = ReplaySystem.SetupDataPositionFloat("Material/f_Level", null);

        SlotMaterial_f_Scale = ReplaySystem.SetupDataPositionFloat("Material/f_Scale", null);

        SlotMaterial_c_HueVariation = ReplaySystem.SetupDataPositionColor("Material/c_HueVariation", null);

        SlotMaterial_t_DetailTex = ReplaySystem.SetupDataPositionRef("Material/t_DetailTex", null);

        SlotMaterial_f_WindQuality = ReplaySystem.SetupDataPositionFloat("Material/f_WindQuality", null);

        SlotMaterial_f_BaseLight = ReplaySystem.SetupDataPositionFloat("Material/f_BaseLight", null);

        SlotMaterial_f_AO = ReplaySystem.SetupDataPositionFloat("Material/f_AO", null);

        // v_TreeInstanceColor goes through SetupDataPositionVec4, not the Color variant, even
        // though its name ends in Color. The tag letter v, not the rest of the name, decides which
        // registration call a line uses. v_TreeInstanceScale right after it is Vec4 for the same
        // reason.
        SlotMaterial_v_TreeInstanceColor = ReplaySystem.SetupDataPositionVec4("Material/v_TreeInstanceColor", null);

        SlotMaterial_v_TreeInstanceScale = ReplaySystem.SetupDataPositionVec4("Material/v_TreeInstanceScale", null);

        SlotMaterial_f_SquashAmount = ReplaySystem.SetupDataPositionFloat("Material/f_SquashAmount", null);

        SlotMaterial_f_Occlusion = ReplaySystem.SetupDataPositionFloat("Material/f_Occlusion", null);

        SlotMaterial_f_HalfOverCutoff = ReplaySystem.SetupDataPositionFloat("Material/f_HalfOverCutoff", null);

        SlotMaterial_t_GlossMap = ReplaySystem.SetupDataPositionRef("Material/t_GlossMap", null);

        SlotMaterial_t_BumpSpecMap = ReplaySystem.SetupDataPositionRef("Material/t_BumpSpecMap", null);

        SlotMaterial_t_TranslucencyMap = ReplaySystem.SetupDataPositionRef("Material/t_TranslucencyMap", null);

        // t_ShadowOffset is registered as Ref, while f_ShadowOffsetScale a few lines below is
        // Float. The shared ShadowOffset stem has no effect; each entry follows its own tag.
        SlotMaterial_t_ShadowOffset = ReplaySystem.SetupDataPositionRef("Material/t_ShadowOffset", null);

        SlotMaterial_c_TranslucencyColor = ReplaySystem.SetupDataPositionColor("Material/c_TranslucencyColor", null);

        SlotMaterial_f_TranslucencyViewDependency = ReplaySystem.SetupDataPositionFloat("Material/f_TranslucencyViewDependency", null);

        SlotMaterial_f_ShadowStrength = ReplaySystem.SetupDataPositionFloat("Material/f_ShadowStrength", null);

        SlotMaterial_f_ShadowOffsetScale = ReplaySystem.SetupDataPositionFloat("Material/f_ShadowOffsetScale", null);

        SlotMaterial_c_WavingTint = ReplaySystem.SetupDataPositionColor("Material/c_WavingTint", null);

        SlotMaterial_v_WaveAndDistance = ReplaySystem.SetupDataPositionVec4("Material/v_WaveAndDistance", null);

        SlotMaterial_t_Control = ReplaySystem.SetupDataPositionRef("Material/t_Control", null);

        // The Splat and Normal entries are registered from 3 down to 0, while the Metallic and
        // Smoothness entries further down go from 0 up to 3. The second half repeats both orders,
        // so each Slot field still lines up with its ShaderSlot field of the same suffix.
        SlotMaterial_t_Splat3 = ReplaySystem.SetupDataPositionRef("Material/t_Splat3", null);

        SlotMaterial_t_Splat2 = ReplaySystem.SetupDataPositionRef("Material/t_Splat2", null);

        SlotMaterial_t_Splat1 = ReplaySystem.SetupDataPositionRef("Material/t_Splat1", null);

        SlotMaterial_t_Splat0 = ReplaySystem.SetupDataPositionRef("Material/t_Splat0", null);

        SlotMaterial_t_Normal3 = ReplaySystem.SetupDataPositionRef("Material/t_Normal3", null);

        SlotMaterial_t_Normal2 = ReplaySystem.SetupDataPositionRef("Material/t_Normal2", null);

        SlotMaterial_t_Normal1 = ReplaySystem.SetupDataPositionRef("Material/t_Normal1", null);

        SlotMaterial_t_Normal0 = ReplaySystem.SetupDataPositionRef("Material/t_Normal0", null);

        // f_Metallic0 through f_Metallic3 are four Float keys separate from the unnumbered
        // f_Metallic. The digit is part of both the path, as in "Material/f_Metallic2", and the
        // shader name "_Metallic2".
        SlotMaterial_f_Metallic0 = ReplaySystem.SetupDataPositionFloat("Material/f_Metallic0", null);

        SlotMaterial_f_Metallic1 = ReplaySystem.SetupDataPositionFloat("Material/f_Metallic1", null);

        SlotMaterial_f_Metallic2 = ReplaySystem.SetupDataPositionFloat("Material/f_Metallic2", null);

        SlotMaterial_f_Metallic3 = ReplaySystem.SetupDataPositionFloat("Material/f_Metallic3", null);

        // f_Smoothness0 to f_Smoothness3 likewise stand apart from the unnumbered f_Smoothness
        // registered much earlier, each under its own path.
        SlotMaterial_f_Smoothness0 = ReplaySystem.SetupDataPositionFloat("Material/f_Smoothness0", null);

        SlotMaterial_f_Smoothness1 = ReplaySystem.SetupDataPositionFloat("Material/f_Smoothness1", null);

        SlotMaterial_f_Smoothness2 = ReplaySystem.SetupDataPositionFloat("Material/f_Smoothness2", null);

        SlotMaterial_f_Smoothness3 = ReplaySystem.SetupDataPositionFloat("Material/f_Smoothness3", null);

        SlotMaterial_t_MetallicTex = ReplaySystem.SetupDataPositionRef("Material/t_MetallicTex", null);

        // c_Specular is a third specular Color key beside c_SpecColor and c_SpecularColor above.
        // "_Specular", "_SpecColor" and "_SpecularColor" are three different shader names, so each
        // gets its own ID.
        SlotMaterial_c_Specular = ReplaySystem.SetupDataPositionColor("Material/c_Specular", null);

        SlotMaterial_t_MainBump = ReplaySystem.SetupDataPositionRef("Material/t_MainBump", null);

        SlotMaterial_t_DetailBump = ReplaySystem.SetupDataPositionRef("Material/t_DetailBump", null);

        SlotMaterial_f_Strength = ReplaySystem.SetupDataPositionFloat("Material/f_Strength", null);

        // This is the last registration. Up to here every call is a SetupDataPosition variant;
        // from the next line on, every call is Shader.PropertyToID. No line in the second half
        // uses a value returned by the first.
        SlotMaterial_f_Focus = ReplaySystem.SetupDataPositionFloat("Material/f_Focus", null);

        // Shader.PropertyToID turns a property name into an int ID. The same name gives the same
        // ID for the rest of the run, but the number is not meant to be kept across runs; only the
        // name strings are stable. Each name here is the field suffix with its tag letter dropped,
        // so ShaderSlotMaterial_f_BumpAmt gets the ID for "_BumpAmt".
        ShaderSlotMaterial_f_BumpAmt = UnityEngine.Shader.PropertyToID("_BumpAmt");

        ShaderSlotMaterial_t_MainTex = UnityEngine.Shader.PropertyToID("_MainTex");

        ShaderSlotMaterial_t_BumpMap = UnityEngine.Shader.PropertyToID("_BumpMap");

        ShaderSlotMaterial_t_GrainTex = UnityEngine.Shader.PropertyToID("_GrainTex");

        ShaderSlotMaterial_t_ScratchTex = UnityEngine.Shader.PropertyToID("_ScratchTex");

        // The ID lookup takes only a name, so the tag distinction used above is gone here.
        // "_Color" is resolved the same way whichever variant its registration used. PropertyToID
        // also returns an ID for any string, so a misspelled name still produces a valid-looking
        // ID that matches no correctly spelled shader property.
        ShaderSlotMaterial_c_Color = UnityEngine.Shader.PropertyToID("_Color");

        ShaderSlotMaterial_t_ToonShade = UnityEngine.Shader.PropertyToID("_ToonShade");

        ShaderSlotMaterial_t_TapMedium = UnityEngine.Shader.PropertyToID("_TapMedium");

        ShaderSlotMaterial_t_TapLow = UnityEngine.Shader.PropertyToID("_TapLow");

        ShaderSlotMaterial_t_TapHigh = UnityEngine.Shader.PropertyToID("_TapHigh");

        ShaderSlotMaterial_f_DiffusePower = UnityEngine.Shader.PropertyToID("_DiffusePower");

        ShaderSlotMaterial_f_StencilComp = UnityEngine.Shader.PropertyToID("_StencilComp");

        ShaderSlotMaterial_f_Stencil = UnityEngine.Shader.PropertyToID("_Stencil");

        ShaderSlotMaterial_f_StencilOp = UnityEngine.Shader.PropertyToID("_StencilOp");

        ShaderSlotMaterial_f_StencilWriteMask = UnityEngine.Shader.PropertyToID("_StencilWriteMask");

        ShaderSlotMaterial_f_StencilReadMask = UnityEngine.Shader.PropertyToID("_StencilReadMask");

        ShaderSlotMaterial_f_ColorMask = UnityEngine.Shader.PropertyToID("_ColorMask");

        ShaderSlotMaterial_t_EdgeTex = UnityEngine.Shader.PropertyToID("_EdgeTex");

        ShaderSlotMaterial_t_ColorBuffer = UnityEngine.Shader.PropertyToID("_ColorBuffer");

        ShaderSlotMaterial_t_Skybox = UnityEngine.Shader.PropertyToID("_Skybox");

        ShaderSlotMaterial_t_RgbTex = UnityEngine.Shader.PropertyToID("_RgbTex");

        ShaderSlotMaterial_t_ZCurve = UnityEngine.Shader.PropertyToID("_ZCurve");

        ShaderSlotMaterial_t_RgbDepthTex = UnityEngine.Shader.PropertyToID("_RgbDepthTex");

        ShaderSlotMaterial_t_FaceTex = UnityEngine.Shader.PropertyToID("_FaceTex");

        ShaderSlotMaterial_f_FaceUVSpeedX = UnityEngine.Shader.PropertyToID("_FaceUVSpeedX");

        ShaderSlotMaterial_f_FaceUVSpeedY = UnityEngine.Shader.PropertyToID("_FaceUVSpeedY");

        ShaderSlotMaterial_c_FaceColor = UnityEngine.Shader.PropertyToID("_FaceColor");

        ShaderSlotMaterial_f_FaceDilate = UnityEngine.Shader.PropertyToID("_FaceDilate");

        ShaderSlotMaterial_c_OutlineColor = UnityEngine.Shader.PropertyToID("_OutlineColor");

        ShaderSlotMaterial_t_OutlineTex = UnityEngine.Shader.PropertyToID("_OutlineTex");

        ShaderSlotMaterial_f_OutlineUVSpeedX = UnityEngine.Shader.PropertyToID("_OutlineUVSpeedX");

        ShaderSlotMaterial_f_OutlineUVSpeedY = UnityEngine.Shader.PropertyToID("_OutlineUVSpeedY");

        ShaderSlotMaterial_f_OutlineWidth = UnityEngine.Shader.PropertyToID("_OutlineWidth");

        ShaderSlotMaterial_f_OutlineSoftness = UnityEngine.Shader.PropertyToID("_OutlineSoftness");

        ShaderSlotMaterial_f_Bevel = UnityEngine.Shader.PropertyToID("_Bevel");

        ShaderSlotMaterial_f_BevelOffset = UnityEngine.Shader.PropertyToID("_BevelOffset");

        ShaderSlotMaterial_f_BevelWidth = UnityEngine.Shader.PropertyToID("_BevelWidth");

        ShaderSlotMaterial_f_BevelClamp = UnityEngine.Shader.PropertyToID("_BevelClamp");

        ShaderSlotMaterial_f_BevelRoundness = UnityEngine.Shader.PropertyToID("_BevelRoundness");

        ShaderSlotMaterial_f_BumpOutline = UnityEngine.Shader.PropertyToID("_BumpOutline");

        ShaderSlotMaterial_f_BumpFace = UnityEngine.Shader.PropertyToID("_BumpFace");

        ShaderSlotMaterial_c_ReflectFaceColor = UnityEngine.Shader.PropertyToID("_ReflectFaceColor");

        ShaderSlotMaterial_c_ReflectOutlineColor = UnityEngine.Shader.PropertyToID("_ReflectOutlineColor");

        ShaderSlotMaterial_t_Cube = UnityEngine.Shader.PropertyToID("_Cube");

        // The ID for "_EnvMatrixRotation" is a plain int like every other. The lookup carries
        // nothing of the Vec4 registration made for the same suffix above.
        ShaderSlotMaterial_v_EnvMatrixRotation = UnityEngine.Shader.PropertyToID("_EnvMatrixRotation");

        ShaderSlotMaterial_c_SpecColor = UnityEngine.Shader.PropertyToID("_SpecColor");

        ShaderSlotMaterial_f_FaceShininess = UnityEngine.Shader.PropertyToID("_FaceShininess");

        ShaderSlotMaterial_f_OutlineShininess = UnityEngine.Shader.PropertyToID("_OutlineShininess");

        ShaderSlotMaterial_c_GlowColor = UnityEngine.Shader.PropertyToID("_GlowColor");

        ShaderSlotMaterial_f_GlowOffset = UnityEngine.Shader.PropertyToID("_GlowOffset");

        ShaderSlotMaterial_f_GlowInner = UnityEngine.Shader.PropertyToID("_GlowInner");

        ShaderSlotMaterial_f_GlowOuter = UnityEngine.Shader.PropertyToID("_GlowOuter");

        ShaderSlotMaterial_f_GlowPower = UnityEngine.Shader.PropertyToID("_GlowPower");

        ShaderSlotMaterial_f_WeightNormal = UnityEngine.Shader.PropertyToID("_WeightNormal");

        ShaderSlotMaterial_f_WeightBold = UnityEngine.Shader.PropertyToID("_WeightBold");

        ShaderSlotMaterial_f_ShaderFlags = UnityEngine.Shader.PropertyToID("_ShaderFlags");

        ShaderSlotMaterial_f_ScaleRatioA = UnityEngine.Shader.PropertyToID("_ScaleRatioA");

        ShaderSlotMaterial_f_ScaleRatioB = UnityEngine.Shader.PropertyToID("_ScaleRatioB");

        ShaderSlotMaterial_f_ScaleRatioC = UnityEngine.Shader.PropertyToID("_ScaleRatioC");

        ShaderSlotMaterial_f_TextureWidth = UnityEngine.Shader.PropertyToID("_TextureWidth");

        ShaderSlotMaterial_f_TextureHeight = UnityEngine.Shader.PropertyToID("_TextureHeight");

        ShaderSlotMaterial_f_GradientScale = UnityEngine.Shader.PropertyToID("_GradientScale");

        ShaderSlotMaterial_f_ScaleX = UnityEngine.Shader.PropertyToID("_ScaleX");

        ShaderSlotMaterial_f_ScaleY = UnityEngine.Shader.PropertyToID("_ScaleY");

        ShaderSlotMaterial_f_PerspectiveFilter = UnityEngine.Shader.PropertyToID("_PerspectiveFilter");

        ShaderSlotMaterial_f_VertexOffsetX = UnityEngine.Shader.PropertyToID("_VertexOffsetX");

        ShaderSlotMaterial_f_VertexOffsetY = UnityEngine.Shader.PropertyToID("_VertexOffsetY");

        ShaderSlotMaterial_t_BlurTex = UnityEngine.Shader.PropertyToID("_BlurTex");

        ShaderSlotMaterial_f_LightAngle = UnityEngine.Shader.PropertyToID("_LightAngle");

        ShaderSlotMaterial_c_SpecularColor = UnityEngine.Shader.PropertyToID("_SpecularColor");

        ShaderSlotMaterial_f_SpecularPower = UnityEngine.Shader.PropertyToID("_SpecularPower");

        ShaderSlotMaterial_f_Reflectivity = UnityEngine.Shader.PropertyToID("_Reflectivity");

        ShaderSlotMaterial_f_Diffuse = UnityEngine.Shader.PropertyToID("_Diffuse");

        ShaderSlotMaterial_f_Ambient = UnityEngine.Shader.PropertyToID("_Ambient");

        ShaderSlotMaterial_c_UnderlayColor = UnityEngine.Shader.PropertyToID("_UnderlayColor");

        ShaderSlotMaterial_f_UnderlayOffsetX = UnityEngine.Shader.PropertyToID("_UnderlayOffsetX");

        ShaderSlotMaterial_f_UnderlayOffsetY = UnityEngine.Shader.PropertyToID("_UnderlayOffsetY");

        ShaderSlotMaterial_f_UnderlayDilate = UnityEngine.Shader.PropertyToID("_UnderlayDilate");

        ShaderSlotMaterial_f_UnderlaySoftness = UnityEngine.Shader.PropertyToID("_UnderlaySoftness");

        ShaderSlotMaterial_v_MaskCoord = UnityEngine.Shader.PropertyToID("_MaskCoord");

        ShaderSlotMaterial_v_ClipRect = UnityEngine.Shader.PropertyToID("_ClipRect");

        ShaderSlotMaterial_f_MaskSoftnessX = UnityEngine.Shader.PropertyToID("_MaskSoftnessX");

        ShaderSlotMaterial_f_MaskSoftnessY = UnityEngine.Shader.PropertyToID("_MaskSoftnessY");

        ShaderSlotMaterial_t_FgOverlap = UnityEngine.Shader.PropertyToID("_FgOverlap");

        ShaderSlotMaterial_t_LowRez = UnityEngine.Shader.PropertyToID("_LowRez");

        ShaderSlotMaterial_f_Shininess = UnityEngine.Shader.PropertyToID("_Shininess");

        ShaderSlotMaterial_f_EdgeLength = UnityEngine.Shader.PropertyToID("_EdgeLength");

        ShaderSlotMaterial_f_Smoothness = UnityEngine.Shader.PropertyToID("_Smoothness");

        ShaderSlotMaterial_f_AccumOrig = UnityEngine.Shader.PropertyToID("_AccumOrig");

        ShaderSlotMaterial_t_Bloom = UnityEngine.Shader.PropertyToID("_Bloom");

        // PixelSnap is looked up without a leading underscore because its field suffix,
        // fPixelSnap, has no underscore after the tag. Dropping the single tag letter leaves
        // "PixelSnap".
        ShaderSlotMaterial_fPixelSnap = UnityEngine.Shader.PropertyToID("PixelSnap");

        ShaderSlotMaterial_t_BlurredColor = UnityEngine.Shader.PropertyToID("_BlurredColor");

        ShaderSlotMaterial_t_FgCocMask = UnityEngine.Shader.PropertyToID("_FgCocMask");

        ShaderSlotMaterial_t_DistortTex = UnityEngine.Shader.PropertyToID("_DistortTex");

        ShaderSlotMaterial_f_DistortStrength = UnityEngine.Shader.PropertyToID("_DistortStrength");

        ShaderSlotMaterial_t_MainTexBlurred = UnityEngine.Shader.PropertyToID("_MainTexBlurred");

        ShaderSlotMaterial_t_AdaptTex = UnityEngine.Shader.PropertyToID("_AdaptTex");

        ShaderSlotMaterial_c_AuraColor = UnityEngine.Shader.PropertyToID("_AuraColor");

        ShaderSlotMaterial_v_ReferencePoint = UnityEngine.Shader.PropertyToID("_ReferencePoint");

        ShaderSlotMaterial_f_DistortAmplitude = UnityEngine.Shader.PropertyToID("_DistortAmplitude");

        ShaderSlotMaterial_f_DistortFrequency = UnityEngine.Shader.PropertyToID("_DistortFrequency");

        ShaderSlotMaterial_f_AmplitudeDistance = UnityEngine.Shader.PropertyToID("_AmplitudeDistance");

        ShaderSlotMaterial_v_FXTime = UnityEngine.Shader.PropertyToID("_FXTime");

        ShaderSlotMaterial_f_Outline = UnityEngine.Shader.PropertyToID("_Outline");

        ShaderSlotMaterial_t_TapLowBackground = UnityEngine.Shader.PropertyToID("_TapLowBackground");

        ShaderSlotMaterial_t_TapLowForeground = UnityEngine.Shader.PropertyToID("_TapLowForeground");

        ShaderSlotMaterial_f_Angle = UnityEngine.Shader.PropertyToID("_Angle");

        ShaderSlotMaterial_t_RandomTexture = UnityEngine.Shader.PropertyToID("_RandomTexture");

        ShaderSlotMaterial_t_SSAO = UnityEngine.Shader.PropertyToID("_SSAO");

        ShaderSlotMaterial_f_UseUIAlphaClip = UnityEngine.Shader.PropertyToID("_UseUIAlphaClip");

        ShaderSlotMaterial_t_HrDepthTex = UnityEngine.Shader.PropertyToID("_HrDepthTex");

        ShaderSlotMaterial_t_LrDepthTex = UnityEngine.Shader.PropertyToID("_LrDepthTex");

        ShaderSlotMaterial_t_MaskTex = UnityEngine.Shader.PropertyToID("_MaskTex");

        ShaderSlotMaterial_t_Ramp = UnityEngine.Shader.PropertyToID("_Ramp");

        ShaderSlotMaterial_t_Source = UnityEngine.Shader.PropertyToID("_Source");

        ShaderSlotMaterial_t_NoiseTex = UnityEngine.Shader.PropertyToID("_NoiseTex");

        ShaderSlotMaterial_t_VelTex = UnityEngine.Shader.PropertyToID("_VelTex");

        ShaderSlotMaterial_t_NeighbourMaxTex = UnityEngine.Shader.PropertyToID("_NeighbourMaxTex");

        ShaderSlotMaterial_t_RemapTex = UnityEngine.Shader.PropertyToID("_RemapTex");

        ShaderSlotMaterial_f_RemapStrength = UnityEngine.Shader.PropertyToID("_RemapStrength");

        ShaderSlotMaterial_t_RemapStrengthMask = UnityEngine.Shader.PropertyToID("_RemapStrengthMask");

        ShaderSlotMaterial_c_RemapColorModulation = UnityEngine.Shader.PropertyToID("_RemapColorModulation");

        ShaderSlotMaterial_t_ShadowTex = UnityEngine.Shader.PropertyToID("_ShadowTex");

        ShaderSlotMaterial_t_FalloffTex = UnityEngine.Shader.PropertyToID("_FalloffTex");

        ShaderSlotMaterial_t_NonBlurredTex = UnityEngine.Shader.PropertyToID("_NonBlurredTex");

        ShaderSlotMaterial_t_EffectTex = UnityEngine.Shader.PropertyToID("_EffectTex");

        ShaderSlotMaterial_f_TimeDisplacement = UnityEngine.Shader.PropertyToID("_TimeDisplacement");

        ShaderSlotMaterial_t_RampTex = UnityEngine.Shader.PropertyToID("_RampTex");

        ShaderSlotMaterial_t_CurTex = UnityEngine.Shader.PropertyToID("_CurTex");

        ShaderSlotMaterial_t_Mask = UnityEngine.Shader.PropertyToID("_Mask");

        ShaderSlotMaterial_t_VignetteTex = UnityEngine.Shader.PropertyToID("_VignetteTex");

        ShaderSlotMaterial_t_SmallTex = UnityEngine.Shader.PropertyToID("_SmallTex");

        ShaderSlotMaterial_t_Curve = UnityEngine.Shader.PropertyToID("_Curve");

        ShaderSlotMaterial_c_RemapColor = UnityEngine.Shader.PropertyToID("_RemapColor");

        ShaderSlotMaterial_t_Overlay = UnityEngine.Shader.PropertyToID("_Overlay");

        // Saturation and Value follow the same rule as PixelSnap. Dropping the f from fSaturation
        // and fValue leaves names with no leading underscore.
        ShaderSlotMaterial_fSaturation = UnityEngine.Shader.PropertyToID("Saturation");

        ShaderSlotMaterial_fValue = UnityEngine.Shader.PropertyToID("Value");

        ShaderSlotMaterial_f_Parallax = UnityEngine.Shader.PropertyToID("_Parallax");

        ShaderSlotMaterial_t_ParallaxMap = UnityEngine.Shader.PropertyToID("_ParallaxMap");

        ShaderSlotMaterial_f_EdgeThresholdMin = UnityEngine.Shader.PropertyToID("_EdgeThresholdMin");

        ShaderSlotMaterial_f_EdgeThreshold = UnityEngine.Shader.PropertyToID("_EdgeThreshold");

        ShaderSlotMaterial_f_EdgeSharpness = UnityEngine.Shader.PropertyToID("_EdgeSharpness");

        ShaderSlotMaterial_f_Cutoff = UnityEngine.Shader.PropertyToID("_Cutoff");

        ShaderSlotMaterial_f_SrcBlend = UnityEngine.Shader.PropertyToID("_SrcBlend");

        ShaderSlotMaterial_f_DstBlend = UnityEngine.Shader.PropertyToID("_DstBlend");

        ShaderSlotMaterial_f_ZWrite = UnityEngine.Shader.PropertyToID("_ZWrite");

        ShaderSlotMaterial_f_ZTest = UnityEngine.Shader.PropertyToID("_ZTest");

        ShaderSlotMaterial_f_Cull = UnityEngine.Shader.PropertyToID("_Cull");

        ShaderSlotMaterial_f_ZBias = UnityEngine.Shader.PropertyToID("_ZBias");

        ShaderSlotMaterial_t_ShadowMapTexture = UnityEngine.Shader.PropertyToID("_ShadowMapTexture");

        ShaderSlotMaterial_c_Emission = UnityEngine.Shader.PropertyToID("_Emission");

        // ShaderSlotMaterial_c_Emission and ShaderSlotMaterial_f_Emission both resolve the string
        // "_Emission". After Init the two fields hold the same ID, even though their registration
        // partners above are two different paths through two different variants.
        ShaderSlotMaterial_f_Emission = UnityEngine.Shader.PropertyToID("_Emission");

        ShaderSlotMaterial_t_DecalTex = UnityEngine.Shader.PropertyToID("_DecalTex");

        ShaderSlotMaterial_t_Illum = UnityEngine.Shader.PropertyToID("_Illum");

        ShaderSlotMaterial_t_LightTexture0 = UnityEngine.Shader.PropertyToID("_LightTexture0");

        ShaderSlotMaterial_t_LightTextureB0 = UnityEngine.Shader.PropertyToID("_LightTextureB0");

        ShaderSlotMaterial_t_LightMap = UnityEngine.Shader.PropertyToID("_LightMap");

        // "_Detail" is resolved separately from "_DetailTex", "_DetailMask", "_DetailBump" and the
        // other Detail-prefixed names. PropertyToID works on whole names, so a shared prefix links
        // none of them.
        ShaderSlotMaterial_t_Detail = UnityEngine.Shader.PropertyToID("_Detail");

        ShaderSlotMaterial_c_TintColor = UnityEngine.Shader.PropertyToID("_TintColor");

        ShaderSlotMaterial_f_InvFade = UnityEngine.Shader.PropertyToID("_InvFade");

        ShaderSlotMaterial_c_EmisColor = UnityEngine.Shader.PropertyToID("_EmisColor");

        ShaderSlotMaterial_c_ReflectColor = UnityEngine.Shader.PropertyToID("_ReflectColor");

        ShaderSlotMaterial_c_Tint = UnityEngine.Shader.PropertyToID("_Tint");

        ShaderSlotMaterial_f_Exposure = UnityEngine.Shader.PropertyToID("_Exposure");

        ShaderSlotMaterial_f_Rotation = UnityEngine.Shader.PropertyToID("_Rotation");

        ShaderSlotMaterial_t_Tex = UnityEngine.Shader.PropertyToID("_Tex");

        ShaderSlotMaterial_f_SunDisk = UnityEngine.Shader.PropertyToID("_SunDisk");

        ShaderSlotMaterial_f_SunSize = UnityEngine.Shader.PropertyToID("_SunSize");

        ShaderSlotMaterial_f_AtmosphereThickness = UnityEngine.Shader.PropertyToID("_AtmosphereThickness");

        ShaderSlotMaterial_c_SkyTint = UnityEngine.Shader.PropertyToID("_SkyTint");

        ShaderSlotMaterial_c_GroundColor = UnityEngine.Shader.PropertyToID("_GroundColor");

        ShaderSlotMaterial_t_FrontTex = UnityEngine.Shader.PropertyToID("_FrontTex");

        ShaderSlotMaterial_t_BackTex = UnityEngine.Shader.PropertyToID("_BackTex");

        ShaderSlotMaterial_t_LeftTex = UnityEngine.Shader.PropertyToID("_LeftTex");

        ShaderSlotMaterial_t_RightTex = UnityEngine.Shader.PropertyToID("_RightTex");

        ShaderSlotMaterial_t_UpTex = UnityEngine.Shader.PropertyToID("_UpTex");

        ShaderSlotMaterial_t_DownTex = UnityEngine.Shader.PropertyToID("_DownTex");

        ShaderSlotMaterial_f_Glossiness = UnityEngine.Shader.PropertyToID("_Glossiness");

        ShaderSlotMaterial_f_Metallic = UnityEngine.Shader.PropertyToID("_Metallic");

        ShaderSlotMaterial_t_MetallicGlossMap = UnityEngine.Shader.PropertyToID("_MetallicGlossMap");

        ShaderSlotMaterial_f_BumpScale = UnityEngine.Shader.PropertyToID("_BumpScale");

        ShaderSlotMaterial_f_OcclusionStrength = UnityEngine.Shader.PropertyToID("_OcclusionStrength");

        ShaderSlotMaterial_t_OcclusionMap = UnityEngine.Shader.PropertyToID("_OcclusionMap");

        ShaderSlotMaterial_c_EmissionColor = UnityEngine.Shader.PropertyToID("_EmissionColor");

        ShaderSlotMaterial_t_EmissionMap = UnityEngine.Shader.PropertyToID("_EmissionMap");

        ShaderSlotMaterial_t_DetailMask = UnityEngine.Shader.PropertyToID("_DetailMask");

        ShaderSlotMaterial_t_DetailAlbedoMap = UnityEngine.Shader.PropertyToID("_DetailAlbedoMap");

        ShaderSlotMaterial_f_DetailNormalMapScale = UnityEngine.Shader.PropertyToID("_DetailNormalMapScale");

        ShaderSlotMaterial_t_DetailNormalMap = UnityEngine.Shader.PropertyToID("_DetailNormalMap");

        ShaderSlotMaterial_f_UVSec = UnityEngine.Shader.PropertyToID("_UVSec");

        ShaderSlotMaterial_f_Mode = UnityEngine.Shader.PropertyToID("_Mode");

        ShaderSlotMaterial_t_SpecGlossMap = UnityEngine.Shader.PropertyToID("_SpecGlossMap");

        ShaderSlotMaterial_t_TexA = UnityEngine.Shader.PropertyToID("_TexA");

        ShaderSlotMaterial_t_TexB = UnityEngine.Shader.PropertyToID("_TexB");

        // "_value" is resolved separately from "Value" above. The two strings differ in both the
        // underscore and the letter case, so the ShaderSlot fields for f_value and fValue refer to
        // different names.
        ShaderSlotMaterial_f_value = UnityEngine.Shader.PropertyToID("_value");

        ShaderSlotMaterial_f_Texel = UnityEngine.Shader.PropertyToID("_Texel");

        ShaderSlotMaterial_f_Level = UnityEngine.Shader.PropertyToID("_Level");

        ShaderSlotMaterial_f_Scale = UnityEngine.Shader.PropertyToID("_Scale");

        ShaderSlotMaterial_c_HueVariation = UnityEngine.Shader.PropertyToID("_HueVariation");

        ShaderSlotMaterial_t_DetailTex = UnityEngine.Shader.PropertyToID("_DetailTex");

        ShaderSlotMaterial_f_WindQuality = UnityEngine.Shader.PropertyToID("_WindQuality");

        ShaderSlotMaterial_f_BaseLight = UnityEngine.Shader.PropertyToID("_BaseLight");

        ShaderSlotMaterial_f_AO = UnityEngine.Shader.PropertyToID("_AO");

        // "_TreeInstanceColor" and "_TreeInstanceScale" get plain int IDs like every other entry.
        // The Vec4 choice made when registering them above has no counterpart in this half.
        ShaderSlotMaterial_v_TreeInstanceColor = UnityEngine.Shader.PropertyToID("_TreeInstanceColor");

        ShaderSlotMaterial_v_TreeInstanceScale = UnityEngine.Shader.PropertyToID("_TreeInstanceScale");

        ShaderSlotMaterial_f_SquashAmount = UnityEngine.Shader.PropertyToID("_SquashAmount");

        ShaderSlotMaterial_f_Occlusion = UnityEngine.Shader.PropertyToID("_Occlusion");

        ShaderSlotMaterial_f_HalfOverCutoff = UnityEngine.Shader.PropertyToID("_HalfOverCutoff");

        ShaderSlotMaterial_t_GlossMap = UnityEngine.Shader.PropertyToID("_GlossMap");

        ShaderSlotMaterial_t_BumpSpecMap = UnityEngine.Shader.PropertyToID("_BumpSpecMap");

        ShaderSlotMaterial_t_TranslucencyMap = UnityEngine.Shader.PropertyToID("_TranslucencyMap");

        ShaderSlotMaterial_t_ShadowOffset = UnityEngine.Shader.PropertyToID("_ShadowOffset");

        ShaderSlotMaterial_c_TranslucencyColor = UnityEngine.Shader.PropertyToID("_TranslucencyColor");

        ShaderSlotMaterial_f_TranslucencyViewDependency = UnityEngine.Shader.PropertyToID("_TranslucencyViewDependency");

        ShaderSlotMaterial_f_ShadowStrength = UnityEngine.Shader.PropertyToID("_ShadowStrength");

        ShaderSlotMaterial_f_ShadowOffsetScale = UnityEngine.Shader.PropertyToID("_ShadowOffsetScale");

        ShaderSlotMaterial_c_WavingTint = UnityEngine.Shader.PropertyToID("_WavingTint");

        ShaderSlotMaterial_v_WaveAndDistance = UnityEngine.Shader.PropertyToID("_WaveAndDistance");

        ShaderSlotMaterial_t_Control = UnityEngine.Shader.PropertyToID("_Control");

        // The Splat and Normal IDs are resolved in the same 3-to-0 order as their registrations
        // above, which keeps both halves aligned entry for entry.
        ShaderSlotMaterial_t_Splat3 = UnityEngine.Shader.PropertyToID("_Splat3");

        ShaderSlotMaterial_t_Splat2 = UnityEngine.Shader.PropertyToID("_Splat2");

        ShaderSlotMaterial_t_Splat1 = UnityEngine.Shader.PropertyToID("_Splat1");

        ShaderSlotMaterial_t_Splat0 = UnityEngine.Shader.PropertyToID("_Splat0");

        ShaderSlotMaterial_t_Normal3 = UnityEngine.Shader.PropertyToID("_Normal3");

        ShaderSlotMaterial_t_Normal2 = UnityEngine.Shader.PropertyToID("_Normal2");

        ShaderSlotMaterial_t_Normal1 = UnityEngine.Shader.PropertyToID("_Normal1");

        ShaderSlotMaterial_t_Normal0 = UnityEngine.Shader.PropertyToID("_Normal0");

        ShaderSlotMaterial_f_Metallic0 = UnityEngine.Shader.PropertyToID("_Metallic0");

        ShaderSlotMaterial_f_Metallic1 = UnityEngine.Shader.PropertyToID("_Metallic1");

        ShaderSlotMaterial_f_Metallic2 = UnityEngine.Shader.PropertyToID("_Metallic2");

        ShaderSlotMaterial_f_Metallic3 = UnityEngine.Shader.PropertyToID("_Metallic3");

        ShaderSlotMaterial_f_Smoothness0 = UnityEngine.Shader.PropertyToID("_Smoothness0");

        ShaderSlotMaterial_f_Smoothness1 = UnityEngine.Shader.PropertyToID("_Smoothness1");

        ShaderSlotMaterial_f_Smoothness2 = UnityEngine.Shader.PropertyToID("_Smoothness2");

        ShaderSlotMaterial_f_Smoothness3 = UnityEngine.Shader.PropertyToID("_Smoothness3");

        ShaderSlotMaterial_t_MetallicTex = UnityEngine.Shader.PropertyToID("_MetallicTex");

        ShaderSlotMaterial_c_Specular = UnityEngine.Shader.PropertyToID("_Specular");

        ShaderSlotMaterial_t_MainBump = UnityEngine.Shader.PropertyToID("_MainBump");

        ShaderSlotMaterial_t_DetailBump = UnityEngine.Shader.PropertyToID("_DetailBump");

        ShaderSlotMaterial_f_Strength = UnityEngine.Shader.PropertyToID("_Strength");

        // This is the final lookup. Init has no checks and no early exit, so after it returns, all
        // 241 ShaderSlot fields hold IDs. A second call looks up the same names again and, within
        // one run, stores the same IDs.
        ShaderSlotMaterial_f_Focus = UnityEngine.Shader.PropertyToID("_Focus");
    }
}
