using System;


namespace TMPro
{
    /// <summary>
    /// TextMeshPro font asset creation settings.
    /// </summary>
    [Serializable]
    public struct FontCreationSetting
    {
        public string fontSourcePath;
        public int fontSizingMode;
        public int fontSize;
        public int fontPadding;
        public int fontPackingMode;
        public int fontAtlasWidth;
        public int fontAtlasHeight;
        public int fontCharacterSet;
        public int fontStyle;
        public float fontStlyeModifier;
        public int fontRenderMode;
        public bool fontKerning;
    }

    /// <summary>
    /// Font weight mappings for TextMeshPro.
    /// </summary>
    public enum FontWeights
    {
        /// <summary>
        /// Follows the common 100–900 weight scale, so Normal is 400 and Bold is 700.
        /// </summary>
        Thin = 100,
        ExtraLight = 200,
        Light = 300,
        Normal = 400,
        Medium = 500,
        SemiBold = 600,
        Bold = 700,
        Heavy = 800,
        Black = 900
    }

    /// <summary>
    /// Font Styles used for applying effects to your text.
    /// </summary>
    public enum FontStyles
    {
        /// <summary>
        /// Values are single bits and combine, so Bold | Italic is 3. Normal, 0, means no style.
        /// </summary>
        Normal = 0,
        Bold = 1, 
        Italic = 2,
        Underline = 4,
        LowerCase = 8,
        UpperCase = 16,
        SmallCaps = 32,
        Strikethrough = 64,
        Superscript = 128,
        Subscript = 256,
        Highlight = 512
    }

    /// <summary>
    /// Used by TMP_InputField to determine position of the caret.
    /// </summary>
    public enum CaretPosition
    {
        /// <summary>
        /// None is zero, the default for an unset field.
        /// </summary>
        None = 0,
        Left = 1,
        Right = 2
    }


    #region Obsolete

    public enum Compute_DistanceTransform_EventTypes
    {
        Processing,
        Completed
    }
    #endregion
}
