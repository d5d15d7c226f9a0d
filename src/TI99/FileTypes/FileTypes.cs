/*
 * Pairs a program's source text with a type label, and keeps keyword tables for a tokenized BASIC
 * and two variants. The one-argument constructors set SourceCode and a Type string of their own
 * class's name, and the parameterless ones leave both fields null. TiBasic carries the token
 * table, which maps byte codes to keywords, operators and punctuation, together with its
 * subprogram names. The two variant classes carry only their own subprogram lists, each a full
 * list rather than additions to TiBasic's.
 */
using System.Collections.Generic;

namespace Web99.TI99.FileTypes
{
    public class FileTypeBase
    {
        public string SourceCode;
        public string Type;

        public FileTypeBase()
        {
        }

        /// <summary>
        /// The subclasses do not chain to this constructor; they set both fields themselves, so
        /// "Base" appears only on a direct FileTypeBase.
        /// </summary>
        public FileTypeBase(string sourceCode)
        {
            SourceCode = sourceCode;
            Type = "Base";
        }
    }

    public class TiBasic : FileTypeBase
    {

        /// <summary>
        /// Leaves SourceCode and Type null.
        /// </summary>
        public TiBasic()
        {
        }

        /// <summary>
        /// FileTypeBase's parameterless constructor runs first and sets nothing, so both fields
        /// come only from here.
        /// </summary>
        public TiBasic(string sourceCode)
        {
            SourceCode = sourceCode;
            Type = "TiBasic";
        }

        /// <summary>
        /// Static and shared by every instance; both variant classes repeat all ten of these names
        /// in their own lists.
        /// </summary>
        public static string[] SubPrograms = new[]
                                   {
                                       "CHAR", "CLEAR", "COLOR", "GCHAR", "HCHAR", "JOYST","KEY","SCREEN","SOUND","VCHAR"
                                   };

        /// <summary>
        /// The 81 pairs run upward from 0x81 to 0xFD with gaps, among them 0x82 to 0x83, 0xA3 to
        /// 0xAF, 0xB9 to 0xBD, 0xC6 to 0xC9, 0xDD, 0xDF to 0xF0 and 0xF2. Those codes and any
        /// outside the range have no entry.
        /// </summary>
        public static KeyValuePair<int, string>[] Tokens = new[]
        {
            new KeyValuePair<int, string>(0x81, "ELSE"),
            new KeyValuePair<int, string>(0x84, "IF"),
            new KeyValuePair<int, string>(0x85, "GO"),
            new KeyValuePair<int, string>(0x86, "GOTO"),
            new KeyValuePair<int, string>(0x87, "GOSUB"),
            new KeyValuePair<int, string>(0x88, "RETURN"),
            new KeyValuePair<int, string>(0x89, "DEF"),
            new KeyValuePair<int, string>(0x8A, "DIM"),
            new KeyValuePair<int, string>(0x8B, "END"),
            new KeyValuePair<int, string>(0x8C, "FOR"),
            new KeyValuePair<int, string>(0x8D, "LET"),
            new KeyValuePair<int, string>(0x8E, "BREAK"),
            new KeyValuePair<int, string>(0x8F, "UNBREAK"),
            new KeyValuePair<int, string>(0x90, "TRACE"),
            new KeyValuePair<int, string>(0x91, "UNTRACE"),
            new KeyValuePair<int, string>(0x92, "INPUT"),
            new KeyValuePair<int, string>(0x93, "DATA"),
            new KeyValuePair<int, string>(0x94, "RESTORE"),
            new KeyValuePair<int, string>(0x95, "RANDOMIZE"),
            new KeyValuePair<int, string>(0x96, "NEXT"),
            new KeyValuePair<int, string>(0x97, "READ"),
            new KeyValuePair<int, string>(0x98, "STOP"),
            new KeyValuePair<int, string>(0x99, "DELETE"),
            new KeyValuePair<int, string>(0x9A, "REM"),
            new KeyValuePair<int, string>(0x9B, "ON"),
            new KeyValuePair<int, string>(0x9C, "PRINT"),
            new KeyValuePair<int, string>(0x9D, "CALL"),
            new KeyValuePair<int, string>(0x9E, "OPTION"),
            new KeyValuePair<int, string>(0x9F, "OPEN"),
            new KeyValuePair<int, string>(0xA0, "CLOSE"),
            new KeyValuePair<int, string>(0xA1, "SUB"),
            new KeyValuePair<int, string>(0xA2, "DISPLAY"),
            new KeyValuePair<int, string>(0xB0, "THEN"),
            new KeyValuePair<int, string>(0xB1, "TO"),
            new KeyValuePair<int, string>(0xB2, "STEP"),
            new KeyValuePair<int, string>(0xB3, ","),
            new KeyValuePair<int, string>(0xB4, ";"),
            new KeyValuePair<int, string>(0xB5, ":"),
            new KeyValuePair<int, string>(0xB6, ")"),
            new KeyValuePair<int, string>(0xB7, "("),
            new KeyValuePair<int, string>(0xB8, "&"),
            new KeyValuePair<int, string>(0xBE, "="),
            new KeyValuePair<int, string>(0xBF, "<"),
            new KeyValuePair<int, string>(0xC0, ">"),
            new KeyValuePair<int, string>(0xC1, "+"),
            new KeyValuePair<int, string>(0xC2, "-"),
            new KeyValuePair<int, string>(0xC3, "*"),
            new KeyValuePair<int, string>(0xC4, "/"),
            new KeyValuePair<int, string>(0xC5, "^"),
            new KeyValuePair<int, string>(0xCA, "EOF"),
            new KeyValuePair<int, string>(0xCB, "ABS"),
            new KeyValuePair<int, string>(0xCC, "ATN"),
            new KeyValuePair<int, string>(0xCD, "COS"),
            new KeyValuePair<int, string>(0xCE, "EXP"),
            new KeyValuePair<int, string>(0xCF, "INT"),
            new KeyValuePair<int, string>(0xD0, "LOG"),
            new KeyValuePair<int, string>(0xD1, "SGN"),
            new KeyValuePair<int, string>(0xD2, "SIN"),
            new KeyValuePair<int, string>(0xD3, "SQR"),
            new KeyValuePair<int, string>(0xD4, "TAN"),
            new KeyValuePair<int, string>(0xD5, "LEN"),
            new KeyValuePair<int, string>(0xD6, "CHR$"),
            new KeyValuePair<int, string>(0xD7, "RND"),
            new KeyValuePair<int, string>(0xD8, "SEG$"),
            new KeyValuePair<int, string>(0xD9, "POS"),
            new KeyValuePair<int, string>(0xDA, "VAL"),
            new KeyValuePair<int, string>(0xDB, "STR$"),
            new KeyValuePair<int, string>(0xDC, "ASC"),
            new KeyValuePair<int, string>(0xDE, "REC"),
            new KeyValuePair<int, string>(0xF1, "BASE"),
            new KeyValuePair<int, string>(0xF3, "VARIABLE"),
            new KeyValuePair<int, string>(0xF4, "RELATIVE"),
            new KeyValuePair<int, string>(0xF5, "INTERNAL"),
            new KeyValuePair<int, string>(0xF6, "SEQUENTIAL"),
            new KeyValuePair<int, string>(0xF7, "OUTPUT"),
            new KeyValuePair<int, string>(0xF8, "UPDATE"),
            new KeyValuePair<int, string>(0xF9, "APPEND"),
            new KeyValuePair<int, string>(0xFA, "FIXED"),
            new KeyValuePair<int, string>(0xFB, "PERMANENT"),
            new KeyValuePair<int, string>(0xFC, "TAB"),
            new KeyValuePair<int, string>(0xFD, "#")
        };

    }

    /// <summary>
    /// Adds the one-letter subprograms to the plain list.
    /// </summary>
    public class TiBasicPersonalRecordKeeping : FileTypeBase
    {

        /// <summary>
        /// Leaves both fields null, like the other parameterless constructors.
        /// </summary>
        public TiBasicPersonalRecordKeeping()
        {
        }

        /// <summary>
        /// Sets Type to the class name, "TiBasicPersonalRecordKeeping".
        /// </summary>
        public TiBasicPersonalRecordKeeping(string sourceCode)
        {
            SourceCode = sourceCode;
            Type = "TiBasicPersonalRecordKeeping";
        }

        /// <summary>
        /// TiBasic's ten names plus A, D, G, H, L, P and S, 17 in all. Because the class derives
        /// from FileTypeBase, not TiBasic, it does not reach TiBasic.Tokens through inheritance.
        /// </summary>
        public static string[] SubPrograms = new[]
                                   {
                                       "A", "CHAR", "CLEAR", "COLOR", "D", "G", "GCHAR", "H", "HCHAR", "JOYST", "KEY" , "L", "P",
                                       "S", "SCREEN","SOUND", "VCHAR"
                                   };
    }

    /// <summary>
    /// Derives straight from FileTypeBase; its constructors mirror TiBasic's, with Type set to
    /// "TiBasicMiniMemory".
    /// </summary>
    public class TiBasicMiniMemory : FileTypeBase
    {

        public TiBasicMiniMemory()
        {
        }

        public TiBasicMiniMemory(string sourceCode)
        {
            SourceCode = sourceCode;
            Type = "TiBasicMiniMemory";
        }

        /// <summary>
        /// TiBasic's ten names plus CHARPAT, INIT, LOAD, LINK, PEEK, PEEKV and POKEV, 17 in all;
        /// LOAD comes before LINK, so the list is not in strict alphabetical order.
        /// </summary>
        public static string[] SubPrograms = new[]
                                   {
                                       "CHAR", "CHARPAT", "CLEAR", "COLOR", "GCHAR", "HCHAR", "INIT", "JOYST","KEY" , "LOAD" , "LINK", "PEEK", "PEEKV", "POKEV", "SCREEN","SOUND", "VCHAR"
                                   };
    }
}
