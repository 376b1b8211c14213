/*
 * Registers, for one ReplayableObject, the material slots that belong to a numeric shader ID, by
 * calling one of four typed ReplaySystem helpers per slot. SetupDataPosition switches on shaderID
 * and, in the matching case, passes each slot field and the same objData to
 * SetupDataPositionFloat, SetupDataPositionRef, SetupDataPositionColor or SetupDataPositionVec4,
 * in the listed order. The slot fields are read unqualified from a static method, so they are
 * static or constant members that ReplayShaderInfo can reach. The switch has no default branch. An
 * ID with no case label, or one of the empty cases, returns without making any call.
 */
using UnityEngine;

public partial class ReplayShaderInfo
{
	/// <summary>
	/// Every call forwards objData unchanged, so whatever a helper records, it records against that
	/// one object. This method keeps no state of its own and returns nothing. The helper always
	/// follows the slot's name prefix: f_ slots go to the Float helper, and so do fPixelSnap,
	/// fSaturation and fValue, which have no underscore after f. t_ slots go to Ref, c_ slots to
	/// Color and v_ slots to Vec4. A slot added to any case should keep that pairing. objData is
	/// passed straight through with no null check here.
	/// </summary>
	public static void SetupDataPosition(int shaderID, ReplayableObject objData)
	{
		// Every non-empty section ends in break, as C# requires, so no list runs on into the next
		// one. The labels run from 0 to 235. Because there is no default, a negative ID or one
		// above 235 makes no helper call and raises nothing. The calls inside a case run top to
		// bottom. If a helper's effect depends on what earlier calls recorded on objData,
		// reordering lines within a case changes the result.
		switch (shaderID)
		{
			// Case 0 registers three slots: one f_ slot and two t_ slots.
			case 0:
				// BumpAmt is set up before MainTex only here. In every other case that has
				// MainTex, MainTex is the first call. BumpAmt is also used by no other case.
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpAmt, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);

				break;
			// Case 1 is the smallest non-empty body: one Ref call for MainTex. The same single
			// call is the whole body of cases 10, 14, 15, 21 to 23, 29, 30, 40, 47, 48, 50, 52,
			// 55, 59, 61, 64, 65, 69 to 71, 79, 80, 82 to 84, 89, 92, 97, 103 to 106, 114, 129,
			// 180, 182, 186 to 188, 190, 191, 193, 194, 209, 220, 232 and 235. All of those IDs
			// therefore set up exactly the same way.
			case 1:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 2 sets up three Ref slots. Case 42 repeats this list call for call, so the two
			// IDs only stay equivalent if both are edited together.
			case 2:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_GrainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ScratchTex, objData);

				break;
			// Case 3 places its one Color call between two Ref calls. Case 35 starts with these
			// same three calls in the same order and then appends two outline slots.
			case 3:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ToonShade, objData);

				break;
			// Case 4 registers four Ref slots. Case 36 shares MainTex and TapMedium but uses the
			// separate TapLowBackground and TapLowForeground fields in place of TapLow and
			// TapHigh.
			case 4:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TapMedium, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TapLow, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TapHigh, objData);

				break;

			// Case 5 registers nine slots: one Ref, one Color and seven Float. DiffusePower is
			// used by no other case. The six Float calls after it, from StencilComp to ColorMask,
			// form a block that recurs in the same order in cases 13, 43, 44, 46, 77 and 221 to
			// 231.
			case 5:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DiffusePower, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				
				break;

			// Case 6 sets up only the c_Color slot and no MainTex. Cases 181 and 234 have the same
			// single call.
			case 6:
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				break;

			// Case 7 pairs MainTex with EdgeTex, a Ref slot that no other case uses.
			case 7:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_EdgeTex, objData);

				break;
			// Case 8 registers MainTex, ColorBuffer and Skybox. Cases 85, 86 and 94 each carry
			// MainTex plus just one of the other two: case 85 has Skybox, and cases 86 and 94 have
			// ColorBuffer.
			case 8:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ColorBuffer, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Skybox, objData);

				break;
			// Case 9 registers four Ref slots. Case 41 keeps only its first two, MainTex and
			// RgbTex. ZCurve here is a different field from the Curve slot of case 78.
			case 9:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RgbTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ZCurve, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RgbDepthTex, objData);

				break;
			case 10:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 11 makes 46 calls: 5 Ref, 6 Color, 1 Vec4 and 34 Float. Blank lines split the
			// list into groups that share a name stem: face, outline, bevel, bump, reflect,
			// environment, glow, weight, scale ratio, then size and offset. Cases 13, 34 and 77
			// contain most of these groups in the same relative order. A slot added to a group
			// here is not added to them.
			case 11:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);

				// FaceTex and the two face UV speed slots appear, in this order, only in cases 11,
				// 13, 34 and 77. Case 32 keeps FaceTex but has no UV speeds.
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FaceTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceUVSpeedX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceUVSpeedY, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_FaceColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceDilate, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);

				// OutlineTex and its UV speeds follow OutlineColor here. Case 32 instead puts
				// OutlineTex straight after OutlineColor, with no speeds.
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_OutlineTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineUVSpeedX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineUVSpeedY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineSoftness, objData);

				// The five bevel Float slots, in this order, appear in cases 11, 13, 34 and 77 and
				// nowhere else.
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Bevel, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelClamp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelRoundness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpOutline, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpFace, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectFaceColor, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectOutlineColor, objData);

				// Cube is set up through the Ref helper and EnvMatrixRotation through Vec4.
				// EnvMatrixRotation is the only Vec4 call in case 11.
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_EnvMatrixRotation, objData);
				// SpecColor, FaceShininess and OutlineShininess sit after EnvMatrixRotation only
				// in this case. Cases 13, 34 and 77 go straight from EnvMatrixRotation to
				// GlowColor.
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceShininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineShininess, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_GlowColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowInner, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOuter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowPower, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightNormal, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightBold, objData);

				// The weight pair, this four-slot ShaderFlags and ScaleRatio group, and the eight
				// calls from TextureWidth to VertexOffsetY that follow recur unchanged and in this
				// order in cases 13, 20, 32, 34, 46 and 77.
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShaderFlags, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioA, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioB, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioC, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureHeight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GradientScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_PerspectiveFilter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetY, objData);

				break;
			// Case 12 registers MainTex and BlurTex. No other case uses BlurTex.
			case 12:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BlurTex, objData);
				
				break;

			// Case 13 makes 64 calls, the longest list here, and case 77 repeats it call for call.
			// It starts from case 11's list without SpecColor and the two shininess slots. It then
			// adds the six-slot stencil block after BumpMap, LightAngle, a five-slot specular
			// group, the underlay group and the mask group. Worked count: 46 − 3 + 6 + 1 + 5 + 5 +
			// 4 = 64. That is 5 Ref, 7 Color, 3 Vec4 and 49 Float.
			case 13:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				// Here the stencil block sits between BumpMap and FaceTex. Case 34 keeps only the
				// ColorMask slot at this point.
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FaceTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceUVSpeedX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceUVSpeedY, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_FaceColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceDilate, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_OutlineTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineUVSpeedX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineUVSpeedY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineSoftness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Bevel, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelClamp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelRoundness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpOutline, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpFace, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectFaceColor, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectOutlineColor, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_EnvMatrixRotation, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_GlowColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowInner, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOuter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowPower, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightNormal, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightBold, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShaderFlags, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioA, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioB, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioC, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureHeight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GradientScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_PerspectiveFilter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetY, objData);
				// LightAngle closes the size and offset group here and in cases 34 and 77. Cases
				// 11, 20, 32 and 46 end that group at VertexOffsetY.
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_LightAngle, objData);

				// SpecularColor is a separate field from SpecColor. The five calls from
				// SpecularColor to Ambient appear together only in cases 13, 34 and 77.
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecularColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SpecularPower, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Reflectivity, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Diffuse, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Ambient, objData);

				// The underlay group (one Color and four Float calls) and the mask group
				// (MaskCoord and ClipRect as Vec4, then two Float softness slots) follow each
				// other in this order in cases 13, 20, 34, 46 and 77.
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_UnderlayColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayDilate, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlaySoftness, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_MaskCoord, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_ClipRect, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessY, objData);

				break;
			case 14:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 15:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 16 registers MainTex, FgOverlap and LowRez, three Ref slots that appear
			// together nowhere else.
			case 16:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FgOverlap, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LowRez, objData);

				break;
			// Case 17 makes seven calls: two Ref, two Color and three Float. Case 90 shares the
			// first six, then uses Parallax and the ParallaxMap Ref slot in place of Smoothness.
			case 17:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_EdgeLength, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness, objData);

				break;
			// Case 18 pairs MainTex with AccumOrig, a Float slot that no other case uses.
			case 18:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_AccumOrig, objData);

				break;
			// Cases 19 and 38 are identical: MainTex, then Bloom.
			case 19:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Bloom, objData);

				break;
			// Case 20 makes 30 calls, and MainTex is its only Ref slot. It takes ColorMask without
			// the other five stencil slots. It then has the face colour and dilate pair, the three
			// outline slots without texture or UV speeds, and the weight, scale ratio, size and
			// offset, underlay and mask groups. It has none of the bevel, bump, reflect,
			// environment or glow slots.
			case 20:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);

				// FaceColor and FaceDilate appear as this pair, in this order, in cases 11, 13,
				// 20, 32, 34, 46 and 77.
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_FaceColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceDilate, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineSoftness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightNormal, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightBold, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShaderFlags, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioA, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioB, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioC, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureHeight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GradientScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_PerspectiveFilter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetY, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_UnderlayColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayDilate, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlaySoftness, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_MaskCoord, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_ClipRect, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessY, objData);

				break;
			case 21:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 22:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 23:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;

			// Case 24 registers MainTex, Color and fPixelSnap. Cases 113 and 174 repeat these
			// three calls exactly. Cases 37, 81 and 88 start with them and then append more slots.
			case 24:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);

				break;
			// Case 25 makes four calls and puts fPixelSnap last, after the two outline slots. Here
			// OutlineColor and OutlineWidth appear without any face slot.
			case 25:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);

				break;
			// Case 26 registers only Ref slots: MainTex, BlurredColor and FgCocMask. It makes no
			// Float, Color or Vec4 call.
			case 26:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BlurredColor, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FgCocMask, objData);
				
				break;
			// Case 27 adds the DistortTex Ref slot and the DistortStrength Float slot after
			// MainTex.
			case 27:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DistortTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DistortStrength, objData);

				break;
			// MainTexBlurred is its own slot field, separate from MainTex. Both are set up here
			// through the Ref helper.
			case 28:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTexBlurred, objData);

				break;
			case 29:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 30:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 31 registers MainTex and AdaptTex. No other case uses AdaptTex.
			case 31:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_AdaptTex, objData);

				break;
			// Case 32 makes 27 calls. It keeps FaceTex and OutlineTex but has none of the UV
			// speed, bevel, bump, reflect, environment, underlay or mask slots. Its glow group,
			// weight pair, scale ratio group and size and offset group match case 11 in order.
			case 32:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FaceTex, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_FaceColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceDilate, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_OutlineTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineSoftness, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_GlowColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowInner, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOuter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowPower, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightNormal, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightBold, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShaderFlags, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioA, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioB, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioC, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureHeight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GradientScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_PerspectiveFilter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetY, objData);

				break;
			// Case 33 makes nine calls. ReferencePoint and FXTime are its two Vec4 calls, placed
			// around the three distortion Float slots. OutlineWidth and fPixelSnap come before
			// AuraColor. AuraColor is shared only with case 62.
			case 33:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_AuraColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_ReferencePoint, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DistortAmplitude, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DistortFrequency, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_AmplitudeDistance, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_FXTime, objData);

				break;
			// Case 34 makes 59 calls. It is case 13's list with five of the six stencil slots left
			// out. Only ColorMask remains, directly after BumpMap. From FaceTex onward the two
			// lists match call for call, so 2 + 1 + 56 = 59 against case 13's 2 + 6 + 56 = 64.
			case 34:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FaceTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceUVSpeedX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceUVSpeedY, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_FaceColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceDilate, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_OutlineTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineUVSpeedX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineUVSpeedY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineSoftness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Bevel, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelClamp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelRoundness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpOutline, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpFace, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectFaceColor, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectOutlineColor, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_EnvMatrixRotation, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_GlowColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowInner, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOuter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowPower, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightNormal, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightBold, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShaderFlags, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioA, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioB, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioC, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureHeight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GradientScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_PerspectiveFilter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_LightAngle, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecularColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SpecularPower, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Reflectivity, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Diffuse, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Ambient, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_UnderlayColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayDilate, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlaySoftness, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_MaskCoord, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_ClipRect, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessY, objData);

				break;
			// Case 35 extends case 3 with OutlineColor and the f_Outline Float slot. Case 49 uses
			// the same two outline calls, but puts Color before them and ends with Ramp rather
			// than ToonShade.
			case 35:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ToonShade, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Outline, objData);
				
				break;

			// TapLowBackground and TapLowForeground are separate slot fields from the TapLow slot
			// of case 4.
			case 36:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TapMedium, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TapLowBackground, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TapLowForeground, objData);

				break;
			// Case 37 appends the f_Angle Float slot to the three calls it shares with case 24.
			case 37:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Angle, objData);

				break;

			case 38:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Bloom, objData);

				break;
			// Case 39 registers the RandomTexture and SSAO Ref slots after MainTex.
			case 39:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RandomTexture, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_SSAO, objData);

				break;
			case 40:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 41:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RgbTex, objData);

				break;

			// Same three calls as case 2.
			case 42:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_GrainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ScratchTex, objData);

				break;

			// Case 43 makes 14 calls: MainTex, the stencil block, FaceTex with FaceColor, the two
			// vertex offsets, then ClipRect and the two mask softness slots. Here ClipRect appears
			// without MaskCoord, unlike cases 13, 20, 34, 46 and 77.
			case 43:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FaceTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_FaceColor, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetY, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_ClipRect, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessY, objData);

				break;
			// Case 44 makes ten calls: MainTex, Color, the stencil block, ClipRect and
			// UseUIAlphaClip. Cases 221 to 231 also include UseUIAlphaClip with the stencil block,
			// but they have no ClipRect.
			case 44:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_ClipRect, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);

				break;

			// Case 45 registers HrDepthTex and LrDepthTex after MainTex. Neither slot is used
			// elsewhere.
			case 45:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_HrDepthTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LrDepthTex, objData);

				break;

			// Case 46 makes 36 calls. It follows case 20's list with the full stencil block in
			// place of the lone ColorMask, and it ends with MaskTex. Worked count: 30 − 1 + 6 + 1
			// = 36. MaskTex is a separate field from the t_Mask slot of cases 74, 225 and 226.
			case 46:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_FaceColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceDilate, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineSoftness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightNormal, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightBold, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShaderFlags, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioA, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioB, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioC, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureHeight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GradientScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_PerspectiveFilter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetY, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_UnderlayColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayDilate, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlaySoftness, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_MaskCoord, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_ClipRect, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessY, objData);

				// MaskTex is set up after the mask group, as the last call of this case.
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MaskTex, objData);

				break;

			case 47:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 48:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 49 makes five calls and ends with the Ramp Ref slot.
			case 49:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Outline, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Ramp, objData);
				
				break;
			case 50:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 51 is case 49 without the two outline calls. Ramp here is a separate field from
			// the RampTex slot of cases 67 and 68.
			case 51:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Ramp, objData);

				break;
			case 52:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 53 registers MainTex and the Source Ref slot.
			case 53:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Source, objData);

				break;
			// Cases 54 and 60 are identical four-call Ref lists. NoiseTex also appears in cases 63
			// and 73, where it is paired with MainTex alone.
			case 54:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_NoiseTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_VelTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_NeighbourMaxTex, objData);

				break;
			case 55:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;

			// Case 56 makes five calls: three Ref, one Float and one Color. RemapStrength is
			// placed between RemapTex and RemapStrengthMask. RemapColorModulation is a separate
			// field from the RemapColor slot of case 81.
			case 56:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RemapTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_RemapStrength, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RemapStrengthMask, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_RemapColorModulation, objData);

				break;

			// Case 57 starts with Color and has no MainTex. Case 75 makes the same ShadowTex and
			// FalloffTex calls without the Color slot.
			case 57:
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ShadowTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FalloffTex, objData);

				break;

			// Cases 58 and 93 are identical: MainTex, then NonBlurredTex.
			case 58:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_NonBlurredTex, objData);

				break;
			case 59:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 60:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_NoiseTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_VelTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_NeighbourMaxTex, objData);
				
				break;
			case 61:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
			
				break;

			// Case 62 makes five calls, with fPixelSnap straight after MainTex. Cases 24, 37, 81,
			// 88, 113 and 174 put Color between those two. EffectTex and TimeDisplacement appear
			// in no other case.
			case 62:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_AuraColor, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_EffectTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TimeDisplacement, objData);

				break;

			case 63:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_NoiseTex, objData);

				break;
			case 64:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 65:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 66 has an empty body, so this ID makes no call for objData. Cases 98, 100 to
			// 102, 107 and 109 to 112 behave the same way, as does any ID without a label.
			case 66:
				break;
			// Cases 67 and 68 are identical: MainTex, then RampTex.
			case 67:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RampTex, objData);

				break;
			case 68:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RampTex, objData);

				break;
			case 69:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 70:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 71:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 72 registers MainTex and CurTex.
			case 72:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_CurTex, objData);

				break;
			case 73:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_NoiseTex, objData);

				break;

			// Case 74 registers MainTex, Color and the t_Mask Ref slot. t_Mask also appears in
			// cases 225 and 226.
			case 74:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Mask, objData);

				break;
			// Case 75 has no MainTex. It makes the two Ref calls that case 57 makes after its
			// Color.
			case 75:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ShadowTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FalloffTex, objData);

				break;

			// Case 76 registers MainTex and VignetteTex.
			case 76:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_VignetteTex, objData);

				break;
				
			// Case 77 repeats case 13's 64 calls in the same order. A change to either list has to
			// be copied to the other for the two IDs to stay equivalent.
			case 77:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FaceTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceUVSpeedX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceUVSpeedY, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_FaceColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_FaceDilate, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_OutlineColor, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_OutlineTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineUVSpeedX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineUVSpeedY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OutlineSoftness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Bevel, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelClamp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BevelRoundness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpOutline, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpFace, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectFaceColor, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectOutlineColor, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_EnvMatrixRotation, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_GlowColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOffset, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowInner, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowOuter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GlowPower, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightNormal, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WeightBold, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShaderFlags, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioA, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioB, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleRatioC, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureWidth, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TextureHeight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_GradientScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ScaleY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_PerspectiveFilter, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_VertexOffsetY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_LightAngle, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecularColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SpecularPower, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Reflectivity, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Diffuse, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Ambient, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_UnderlayColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayOffsetY, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlayDilate, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UnderlaySoftness, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_MaskCoord, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_ClipRect, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessX, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_MaskSoftnessY, objData);

				break;
			// Case 78 registers three Ref slots: MainTex, SmallTex and Curve.
			case 78:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_SmallTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Curve, objData);
				
				break;

			case 79:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;

			case 80:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 81 appends RemapTex and RemapColor to the three calls of case 24. RemapTex is
			// shared with case 56.
			case 81:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RemapTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_RemapColor, objData);
				
				break;
			case 82:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				
				break;
			case 83:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 84:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;

			case 85:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Skybox, objData);

				break;
			case 86:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ColorBuffer, objData);

				break;
			// Case 87 registers MainTex and Overlay.
			case 87:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Overlay, objData);

				break;
			// Case 88 appends fSaturation and fValue to the three calls of case 24. Like
			// fPixelSnap, their names have no underscore after f, yet they still go to the Float
			// helper. fValue is a different field from the f_value slot of case 177.
			case 88:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fSaturation, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fValue, objData);

				break;
			case 89:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				
				break;

			// Case 90 makes eight calls. Here, as in every case that has both, Parallax is set up
			// immediately before ParallaxMap.
			case 90:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_EdgeLength, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				break;

			// Case 91 registers MainTex and three edge Float slots that no other case uses.
			// EdgeThresholdMin and EdgeThreshold are separate fields.
			case 91:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_EdgeThresholdMin, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_EdgeThreshold, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_EdgeSharpness, objData);

				break;

			case 92:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 93:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_NonBlurredTex, objData);

				break;
			case 94:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ColorBuffer, objData);

				break;
			// Case 95 registers MainTex, Color and Cutoff. Cases 124 and 126 make exactly these
			// three calls.
			case 95:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				break;
				
			// MainTex followed by Color is also the whole body of cases 117, 147 and 149.
			case 96:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				
				break;
			case 97:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 98:
				break;

			// Case 99 has no MainTex. It makes seven calls: Color, then six Float slots from
			// SrcBlend to ZBias. SrcBlend and DstBlend alone make up case 137.
			case 99:
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SrcBlend, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DstBlend, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ZWrite, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ZTest, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cull, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ZBias, objData);

				break;

			// Like case 66, cases 100 to 102 make no call.
			case 100:
				break;
			case 101:
				break;
			case 102:
				break;
			case 103:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 104:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;

			case 105:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;
			case 106:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			case 107:
				break;

			// Case 108 registers only ShadowMapTexture. Cases 138 and 139 also register it, each
			// followed by LightTexture0 and LightTextureB0.
			case 108:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ShadowMapTexture, objData);

				break;

			case 109:
				break;
			case 110:
				break;
			case 111:
				break;
			case 112:
				break;
			case 113:
				// Same three calls as cases 24 and 174.
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);

				break;

			case 114:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 115 is MainTex, BumpMap and Color, and case 145 is identical to it. In the
			// cases from here to 153, where SpecColor and Shininess appear they come right after
			// Color.
			case 115:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				break;
			// Case 116 is case 115 plus SpecColor and Shininess. Case 146 is identical to it.
			case 116:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				break;
			// Identical to cases 96, 147 and 149.
			case 117:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				
				break;
			// Cases 118 and 150 are identical, and case 215 makes the same four calls.
			case 118:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				break;
			// Case 119 appends the Parallax pair to case 115's three calls. Case 151 is identical
			// to it.
			case 119:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				break;
			// Case 120 is case 116 plus the Parallax pair. Case 152 is identical to it.
			case 120:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				break;
			// Case 121 ends with the c_Emission Color slot, a separate field from the f_Emission
			// Float slot of cases 130 to 136. Case 153 repeats these five calls exactly.
			case 121:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Emission, objData);

				break;
			// Cases 122 to 125 append Cutoff to the lists of cases 115, 116, 117 and 118 in turn.
			// Case 126 repeats case 124. Case 127 is case 125 with c_Emission appended, as case
			// 121 appends it to case 118.
			case 122:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				break;
			case 123:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				break;
			
			case 124:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				break;
			case 125:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				break;
			case 126:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				
				break;
			case 127:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Emission, objData);
				
				break;
				
			// Case 128 registers MainTex, Color and the DecalTex Ref slot.
			case 128:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DecalTex, objData);
				
				break;

			case 129:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;

			// Cases 130 to 136 append f_Emission and the Illum Ref slot to the lists of cases 115,
			// 116, 117, 118, 119, 120 and 118 in turn. Cases 133 and 136 are therefore identical.
			case 130:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Emission, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Illum, objData);

				break;
			case 131:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Emission, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Illum, objData);

				break;
			case 132:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Emission, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Illum, objData);

				break;
			case 133:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Emission, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Illum, objData);

				break;
			case 134:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Emission, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Illum, objData);

				break;
			case 135:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Emission, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Illum, objData);
				
				break;

				case 136:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Emission, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Illum, objData);

				break;
			// Case 137 registers only SrcBlend and DstBlend, in the same order as case 99.
			case 137:
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SrcBlend, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DstBlend, objData);
				break;
			
			// Case 138 is case 137 followed by the three Ref calls of case 139.
			case 138:
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SrcBlend, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DstBlend, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ShadowMapTexture, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightTexture0, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightTextureB0, objData);
				break;

			case 139:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ShadowMapTexture, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightTexture0, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightTextureB0, objData);
				break;

			// Cases 140 to 144 append the LightMap Ref slot to the lists of cases 115, 116, 117,
			// 118 and 118 in turn. Cases 143 and 144 are identical.
			case 140:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightMap, objData);
				break;
			
			case 141:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightMap, objData);
				
				break;

			case 142:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightMap, objData);
				
				break;

			case 143:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightMap, objData);
				
				break;
			
			case 144:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LightMap, objData);
				
				break;

			case 145:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				
				break;

			case 146:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				break;

			case 147:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				break;

			// Case 148 is MainTex, Color and the Detail Ref slot. Detail is a separate field from
			// DetailTex, DetailMask and the other Detail-prefixed slots.
			case 148:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Detail, objData);

				break;

			case 149:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				break;

			case 150:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				break;

			case 151:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				break;

			case 152:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				break;

			case 153:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Emission, objData);

				break;

			// Cases 154 to 160 all register MainTex and InvFade. Cases 154, 155 and 157 also put
			// TintColor between them and are identical. Cases 156, 158, 159 and 160 are identical
			// two-call lists.
			case 154:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_TintColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_InvFade, objData);

				break;

			case 155:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_TintColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_InvFade, objData);

				break;

			case 156:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_InvFade, objData);

				break;

			case 157:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_TintColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_InvFade, objData);

				break;

			case 158:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_InvFade, objData);

				break;

			case 159:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_InvFade, objData);

				break;

			case 160:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_InvFade, objData);

				break;

			// Case 161 pairs MainTex with the EmisColor slot, exactly as case 189 does.
			case 161:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_EmisColor, objData);

				break;

			// Cases 162 to 170 add Cube and ReflectColor to a base list, with ReflectColor always
			// last. Unlike cases 115 to 153, SpecColor and Shininess here sit after Cube rather
			// than right after Color. Cases 162 and 163 are identical, as are 164 and 165, and 166
			// and 170.
			case 162:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			case 163:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			case 164:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			case 165:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			case 166:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			case 167:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			// Case 168 puts the Parallax pair between Cube and ReflectColor. Case 169 places it
			// after Shininess.
			case 168:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			case 169:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			case 170:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Cube, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_ReflectColor, objData);

				break;
			// Case 171 has no MainTex. It uses the c_Tint slot and the t_Tex slot, and it shares
			// Tint, Exposure and Rotation, in that order, with case 173.
			case 171:
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Tint, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Exposure, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Rotation, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Tex, objData);

				break;
			// Case 172 makes no Ref call at all: four Float calls, then two Color calls.
			case 172:
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Exposure, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SunDisk, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SunSize, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_AtmosphereThickness, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SkyTint, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_GroundColor, objData);

				break;
			// Case 173 sets up the six Ref slots FrontTex, BackTex, LeftTex, RightTex, UpTex and
			// DownTex after the three calls it shares with case 171. Case 192 registers the same
			// six in the same order with nothing before them.
			case 173:
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Tint, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Exposure, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Rotation, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FrontTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BackTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LeftTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RightTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_UpTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DownTex, objData);
				
				break;
			case 174:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_fPixelSnap, objData);
				break;
			// Case 175 makes 23 calls: 9 Ref, 2 Color and 12 Float. Case 176 adds SpecColor after
			// Color, drops Metallic and MetallicGlossMap, and appends SpecGlossMap after Mode, so
			// it also makes 23 calls. c_EmissionColor is a separate field from c_Emission.
			case 175:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SrcBlend, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DstBlend, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ZWrite, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Glossiness, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MetallicGlossMap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OcclusionStrength, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_OcclusionMap, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_EmissionColor, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_EmissionMap, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailMask, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailAlbedoMap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DetailNormalMapScale, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailNormalMap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UVSec, objData);

				// Mode is the last call in case 175. In case 176 only SpecGlossMap follows it.
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Mode, objData);

				break;
			case 176:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Parallax, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ParallaxMap, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SrcBlend, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DstBlend, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ZWrite, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Glossiness, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BumpScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_OcclusionStrength, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_OcclusionMap, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_EmissionColor, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_EmissionMap, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailMask, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailAlbedoMap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_DetailNormalMapScale, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailNormalMap, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UVSec, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Mode, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_SpecGlossMap, objData);
				
				break;
			// Case 177 has no MainTex. It registers TexA, TexB and the lowercase f_value Float
			// slot.
			case 177:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TexA, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TexB, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_value, objData);

				break;
			// Cases 178 and 179 share MainTex and Level. Case 178 puts Texel before Level and
			// Scale after it.
			case 178:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Texel, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Level, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Scale, objData);

				break;
			case 179:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Level, objData);
				break;
			case 180:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;
			case 181:
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				break;
			case 182:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);

				break;
			// Case 183 is MainTex and BumpMap. Cases 184 and 185 are identical and add Shininess
			// with no Color or SpecColor call.
			case 183:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);

				break;
			case 184:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				break;
			case 185:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				break;
			case 186:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;
			case 187:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;

			case 188:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;

			// Same two calls as case 161.
			case 189:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_EmisColor, objData);
				break;

			case 190:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;

			case 191:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;
				
			case 192:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_FrontTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BackTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_LeftTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_RightTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_UpTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DownTex, objData);
				break;

			case 193:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;

			case 194:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;

			// Case 195 makes ten calls. Case 196 is the same list without Cull and DetailTex,
			// eight calls. HueVariation and WindQuality appear only in these two cases.
			case 195:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cull, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_HueVariation, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WindQuality, objData);
				break;
			case 196:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_HueVariation, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_WindQuality, objData);
				break;
			// Cases 197 to 202 and 204 to 207 each register the TreeInstanceColor and
			// TreeInstanceScale Vec4 slots, followed directly by SquashAmount. Cases 197 and 198
			// are identical seven-call lists, with BaseLight and AO between Color and that group.
			case 197:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BaseLight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_AO, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				break;
			case 198:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BaseLight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_AO, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				break;

			// Case 199 is case 197 with Cutoff after Color and Occlusion after SquashAmount, nine
			// calls. Case 200 is case 199 with HalfOverCutoff appended, ten calls.
			case 199:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BaseLight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_AO, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Occlusion, objData);
				break;

			case 200:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_BaseLight, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_AO, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Occlusion, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_HalfOverCutoff, objData);
				break;

			// Case 201 opens with MainTex, BumpMap, Color, SpecColor and Shininess, then the
			// instance group, and ends with GlossMap, which case 204 also uses.
			case 201:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_GlossMap, objData);
				break;
			
			// Case 202 has SpecColor without Shininess and ends with BumpSpecMap and
			// TranslucencyMap. Case 203 keeps only MainTex, SpecColor and those two Ref slots,
			// with no instance group.
			case 202:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpSpecMap, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TranslucencyMap, objData);
				break;

			case 203:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpSpecMap, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TranslucencyMap, objData);
				break;

			// Case 204 makes 11 calls. Its last call sends the t_ShadowOffset slot to the Ref
			// helper. That slot is a separate field from the f_ShadowOffsetScale Float slot of
			// case 207.
			case 204:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_GlossMap, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TranslucencyMap, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ShadowOffset, objData);
				break;
			// Cases 205 and 206 end with TranslucencyColor, TranslucencyViewDependency and
			// ShadowStrength. Case 206 differs only by a ShadowTex Ref slot between Color and
			// Cutoff, ten calls against nine.
			case 205:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_TranslucencyColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TranslucencyViewDependency, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShadowStrength, objData);
				break;

			case 206:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ShadowTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_TranslucencyColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TranslucencyViewDependency, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShadowStrength, objData);
				break;
			// Case 207 is case 206 with BumpSpecMap and TranslucencyMap inserted after
			// SquashAmount and ShadowOffsetScale appended, 13 calls.
			case 207:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_ShadowTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);

				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceColor, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_TreeInstanceScale, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_SquashAmount, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpSpecMap, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TranslucencyMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_TranslucencyColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TranslucencyViewDependency, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShadowStrength, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ShadowOffsetScale, objData);
				break;
			// Case 208 has the translucency slots of case 207 but no instance group. It places
			// HalfOverCutoff right after Cutoff, seven calls in all.
			case 208:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_HalfOverCutoff, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_BumpSpecMap, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_TranslucencyMap, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_TranslucencyColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_TranslucencyViewDependency, objData);
				break;

			case 209:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;

			// Cases 210 and 211 are identical: MainTex, Cutoff, WavingTint and the WaveAndDistance
			// Vec4 slot.
			case 210:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_WavingTint, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_WaveAndDistance, objData);
				break;
			case 211:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_WavingTint, objData);
				ReplaySystem.SetupDataPositionVec4(SlotMaterial_v_WaveAndDistance, objData);
				break;

			// Case 212 registers nine Ref slots: Control, then Splat3 down to Splat0, then Normal3
			// down to Normal0, counting down. Cases 213, 214, 216, 217 and 219 register the same
			// nine in the same order.
			case 212:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Control, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat0, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal0, objData);

				break;
			// Case 213 puts MainTex and Color before the nine-slot group, eleven calls. Case 219
			// starts with the same eleven.
			case 213:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Control, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat0, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal0, objData);

				break;
			// Case 214 has no MainTex. SpecColor and Shininess come before the nine-slot group,
			// eleven calls. Case 216 is the same list with MainTex and Color in front, 13 calls.
			case 214:
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Control, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat0, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal0, objData);
				
				break;
			// Case 215 makes the same four calls as cases 118 and 150.
			case 215:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				break;
			case 216:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_SpecColor, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Control, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat0, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal0, objData);

				break;
			// Case 217 follows the nine-slot group with Metallic0 to Metallic3 and then
			// Smoothness0 to Smoothness3, counting up in both, for 17 calls. Case 219 has the same
			// tail, 19 calls.
			case 217:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Control, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat0, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal0, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic0, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic1, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic2, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic3, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness0, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness1, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness2, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness3, objData);
				break;
			// Case 218 registers MainTex, Color and the MetallicTex Ref slot.
			case 218:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MetallicTex, objData);
				break;
			case 219:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Control, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Splat0, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal3, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal2, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal1, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Normal0, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic0, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic1, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic2, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Metallic3, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness0, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness1, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness2, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Smoothness3, objData);
				break;

			case 220:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;
			// Cases 221 to 231 each begin with MainTex, Color and the stencil block, and each
			// includes UseUIAlphaClip. Cases 221, 222, 229 and 231 stop there at nine calls and
			// are identical.
			case 221:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);
				break;
				
			case 222:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);

				break;
			// In cases 223 to 226, Shininess sits between ColorMask and UseUIAlphaClip. Cases 227
			// to 231 have no Shininess.
			case 223:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);

				// c_Specular and MainBump are separate fields from SpecColor and BumpMap. Case 223
				// makes 12 calls.
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Specular, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainBump, objData);
				break;

			// Case 224 adds DetailTex, DetailBump and the Strength Float slot around case 223's
			// Specular and MainBump calls, 15 calls in all.
			case 224:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Specular, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainBump, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailBump, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Strength, objData);
				break;
			// Case 225 uses the t_Mask slot and ends with the Focus Float slot, 14 calls. Case 226
			// adds DetailMask, DetailTex and DetailBump to the same slots, 17 calls.
			case 225:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Mask, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Specular, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainBump, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Focus, objData);
				break;

			case 226:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Shininess, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_Mask, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailMask, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Specular, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainBump, objData);
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailBump, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Focus, objData);
				break;

			// Case 227 is the nine-call opening plus c_Specular, ten calls.
			case 227:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);

				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Specular, objData);
				break;
			// Cases 228 and 230 are identical: the nine-call opening followed by DetailTex and
			// Strength.
			case 228:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);

				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Strength, objData);
				break;
			case 229:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);
				break;
			case 230:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);
				
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_DetailTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Strength, objData);
				break;
			case 231:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);

				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilComp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Stencil, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilOp, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilWriteMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_StencilReadMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_ColorMask, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_UseUIAlphaClip, objData);
				break;
			case 232:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;

			// Case 233 registers MainTex and Cutoff only.
			case 233:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				ReplaySystem.SetupDataPositionFloat(SlotMaterial_f_Cutoff, objData);
				break;

			// Same single Color call as cases 6 and 181.
			case 234:
				ReplaySystem.SetupDataPositionColor(SlotMaterial_c_Color, objData);
				break;
			// This is the last label. Any ID above 235 matches nothing, and this method makes no
			// call for its objData.
			case 235:
				ReplaySystem.SetupDataPositionRef(SlotMaterial_t_MainTex, objData);
				break;
		}
	}
}
