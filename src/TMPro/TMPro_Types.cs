/*
 * Types for text layout: alignment, font style bits, masking and texture mapping options, and
 * records for per-character data, mesh arrays and text metrics.
 */
namespace TMPro
{
    public enum AlignmentTypes
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Justified = 3,
    }

    public enum Compute_DistanceTransform_EventTypes
    {
        Processing = 0,
        Completed = 1,
    }

    /// <summary>
    /// The values work as bits without a Flags attribute: Bold 1, Italic 2, Underline 4, and each
    /// combined name is their sum. For example, BoldItalicUnderline is 1 | 2 | 4 = 7.
    /// </summary>
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        BoldItalic = 3,
        BoldUnderline = 5,
        BoldItalicUnderline = 7,
        ItalicUnderline = 6,
    }

    public enum MaskingOffsetMode
    {
        Percentage = 0,
        Pixel = 1,
    }

    public enum MaskingTypes
    {
        MaskOff = 0,
        MaskHard = 1,
        MaskSoft = 2,
    }

    /// <summary>
    /// lineNumber, charNumber, index and vertexIndex are shorts, so each can hold at most 32767.
    /// </summary>
    public struct TMPro_CharacterInfo
    {
        public char character;
        public short lineNumber;
        public short charNumber;
        public short index;
        public short vertexIndex;
        public UnityEngine.Vector3 bottomLeft;
        public UnityEngine.Vector3 topRight;
        public float topLine;
        public float baseLine;
        public float bottomLine;
        public float aspectRatio;
        public float scale;
        public UnityEngine.Color32 color;
        public FontStyles style;
        public bool isVisible;
    }

    /// <summary>
    /// The arrays hold positions, two UV sets, colors, normals and tangents, the channels of a
    /// Unity mesh.
    /// </summary>
    public struct TMPro_MeshInfo
    {
        public UnityEngine.Vector3[] vertices;
        public UnityEngine.Vector2[] uv0s;
        public UnityEngine.Vector2[] uv2s;
        public UnityEngine.Color32[] vertexColors;
        public UnityEngine.Vector3[] normals;
        public UnityEngine.Vector4[] tangents;
    }

    /// <summary>
    /// textRect is a UnityEngine.Rect, so it carries position and size beside the counts.
    /// </summary>
    public struct TMPro_TextMetrics
    {
        public int characterCount;
        public int wordCount;
        public int spaceCount;
        public int lineCount;
        public UnityEngine.Rect textRect;
    }

    public enum TextureMappingOptions
    {
        Character = 0,
        Line = 1,
        Paragraph = 2,
        MatchAspect = 3,
    }
}
