/*
 * Describes one kind of TI-99 file. An instance carries the text of a TI Extended BASIC program
 * and tags itself with a type name. Two shared static tables go with it: one lists the built-in
 * CALL subprogram names, and the other lists the byte values that stand for keywords and symbols
 * in the tokenized form. Neither table is read inside this class; both are public, so any code can
 * use them to map between token bytes and program text.
 */
using System;
using System.Collections.Generic;

namespace Web99.TI99.FileTypes
{
    /// <summary>
    /// Inherits SourceCode and Type from FileTypeBase and adds only two constructors and the two
    /// static tables.
    /// </summary>
    public class TiExtendedBasic : FileTypeBase
    {
        /// <summary>
        /// Sets neither SourceCode nor Type, so both keep whatever FileTypeBase gives them until
        /// something assigns them. Only the other constructor fills in the type tag.
        /// </summary>
        public TiExtendedBasic()
        {
        }

        /// <summary>
        /// sourceCode is stored exactly as given with no check, so null or empty text passes
        /// through unchanged.
        /// </summary>
        public TiExtendedBasic(string sourceCode)
        {
            SourceCode = sourceCode;
            // A fixed literal that matches the class name. Any string comparison against Type has
            // to use this exact spelling and case.
            Type = "TiExtendedBasic";
        }

        /// <summary>
        /// Holds 29 subprogram names as plain text in alphabetical order. None of them occurs as an
        /// entry in Tokens, so none is reduced to a single byte by that table. Several names are
        /// prefixes of longer entries, for example CHAR of CHARPAT and CHARSET. A scan that matches
        /// by the start of a name in this order therefore reaches the shorter entry first.
        /// </summary>
        public static string[] SubPrograms = {"CHAR", "CHARPAT", "CHARSET", "CLEAR", "COINC", "COLOR", "DELSPRITE",
            "DISTANCE", "ERR", "GCHAR", "HCHAR", "INIT", "JOYST", "KEY", "LINK", "LOAD", "LOCATE", "MAGNIFY", "MOTION",
            "PATTERN", "PEEK", "POSITION", "SAY", "SCREEN", "SOUND", "SPGET", "SPRITE", "VCHAR", "VERSION"};

        /// <summary>
        /// Pairs each token byte with the text it stands for, in ascending byte order from 129 to
        /// 254. Codes with no entry have no text here, for example 128, 171 to 175, 185, 226 to 231
        /// and 255. Because this is an array rather than a dictionary, nothing rejects a duplicate
        /// key, and finding the text for a byte means scanning the pairs; the ascending keys also
        /// allow a binary search on Key. Some entries are punctuation rather than words, such as
        /// 130 for "::" and 179 for ",". GO at 133 and GOTO at 134 are separate codes.
        /// </summary>
        public static KeyValuePair<int, string>[] Tokens =
        {
            new KeyValuePair<int, string>(129, "ELSE"),
            new KeyValuePair<int, string>(130, "::"),
            new KeyValuePair<int, string>(131, "!"),

            // Statements
            new KeyValuePair<int, string>(132, "IF"),
            new KeyValuePair<int, string>(133, "GO"),
            new KeyValuePair<int, string>(134, "GOTO"),
            new KeyValuePair<int, string>(135, "GOSUB"),
            new KeyValuePair<int, string>(136, "RETURN"),
            new KeyValuePair<int, string>(137, "DEF"),
            new KeyValuePair<int, string>(138, "DIM"),
            new KeyValuePair<int, string>(139, "END"),
            new KeyValuePair<int, string>(140, "FOR"),
            new KeyValuePair<int, string>(141, "LET"),
            new KeyValuePair<int, string>(142, "BREAK"),
            new KeyValuePair<int, string>(143, "UNBREAK"),
            new KeyValuePair<int, string>(144, "TRACE"),
            new KeyValuePair<int, string>(145, "UNTRACE"),
            new KeyValuePair<int, string>(146, "INPUT"),
            new KeyValuePair<int, string>(147, "DATA"),
            new KeyValuePair<int, string>(148, "RESTORE"),
	        new KeyValuePair<int, string>(149, "RANDOMIZE"),
	        new KeyValuePair<int, string>(150, "NEXT"),
	        new KeyValuePair<int, string>(151, "READ"),
            new KeyValuePair<int, string>(152, "STOP"),
            new KeyValuePair<int, string>(153, "DELETE"),
            new KeyValuePair<int, string>(154, "REM"),
            new KeyValuePair<int, string>(155, "ON"),
            new KeyValuePair<int, string>(156, "PRINT"),
            new KeyValuePair<int, string>(157, "CALL"),
            new KeyValuePair<int, string>(158, "OPTION"),
            new KeyValuePair<int, string>(159, "OPEN"),
            new KeyValuePair<int, string>(160, "CLOSE"),
            new KeyValuePair<int, string>(161, "SUB"),
            new KeyValuePair<int, string>(162, "DISPLAY"),
            new KeyValuePair<int, string>(163, "IMAGE"),
            new KeyValuePair<int, string>(164, "ACCEPT"),
            new KeyValuePair<int, string>(165, "ERROR"),
            new KeyValuePair<int, string>(166, "WARNING"),
            new KeyValuePair<int, string>(167, "SUBEXIT"),
            new KeyValuePair<int, string>(168, "SUBEND"),
            new KeyValuePair<int, string>(169, "RUN"),
            new KeyValuePair<int, string>(170, "LINPUT"),

            // Language elements
            new KeyValuePair<int, string>(176, "THEN"),
            new KeyValuePair<int, string>(177, "TO"),
            new KeyValuePair<int, string>(178, "STEP"),
            new KeyValuePair<int, string>(179, ","),
            new KeyValuePair<int, string>(180, ";"),
            new KeyValuePair<int, string>(181, ":"),
            new KeyValuePair<int, string>(182, ")"),
            new KeyValuePair<int, string>(183, "("),
            new KeyValuePair<int, string>(184, "&"),
            new KeyValuePair<int, string>(186, "OR"),
            new KeyValuePair<int, string>(187, "AND"),
            new KeyValuePair<int, string>(188, "XOR"),
            new KeyValuePair<int, string>(189, "NOT"),
            new KeyValuePair<int, string>(190, "="),
            new KeyValuePair<int, string>(191, "<"),
            new KeyValuePair<int, string>(192, ">"),
            new KeyValuePair<int, string>(193, "+"),
            new KeyValuePair<int, string>(194, "-"),
            new KeyValuePair<int, string>(195, "*"),
            new KeyValuePair<int, string>(196, "/"),
            new KeyValuePair<int, string>(197, "^"),

            // Functions
            // 198 - 201 not used.
            new KeyValuePair<int, string>(202, "EOF"),
            new KeyValuePair<int, string>(203, "ABS"),
            new KeyValuePair<int, string>(204, "ATN"),
            new KeyValuePair<int, string>(205, "COS"),
            new KeyValuePair<int, string>(206, "EXP"),
            new KeyValuePair<int, string>(207, "INT"),
            new KeyValuePair<int, string>(208, "LOG"),
            new KeyValuePair<int, string>(209, "SGN"),
            new KeyValuePair<int, string>(210, "SIN"),
            new KeyValuePair<int, string>(211, "SQR"),
            new KeyValuePair<int, string>(212, "TAN"),
            new KeyValuePair<int, string>(213, "LEN"),
            new KeyValuePair<int, string>(214, "CHR$"),
            new KeyValuePair<int, string>(215, "RND"),
            new KeyValuePair<int, string>(216, "SEG$"),
            new KeyValuePair<int, string>(217, "POS"),
            new KeyValuePair<int, string>(218, "VAL"),
            new KeyValuePair<int, string>(219, "STR$"),
            new KeyValuePair<int, string>(220, "ASC"),
            new KeyValuePair<int, string>(221, "PI"),
            new KeyValuePair<int, string>(222, "REC"),
            new KeyValuePair<int, string>(223, "MAX"),
            new KeyValuePair<int, string>(224, "MIN"),
            new KeyValuePair<int, string>(225, "RPT$"),
            new KeyValuePair<int, string>(232, "NUMERIC"),
            new KeyValuePair<int, string>(233, "DIGIT"),
            new KeyValuePair<int, string>(234, "UALPHA"),
            new KeyValuePair<int, string>(235, "SIZE"),

            // Language Elements
            new KeyValuePair<int, string>(236, "ALL"),
            new KeyValuePair<int, string>(237, "USING"),
            new KeyValuePair<int, string>(238, "BEEP"),
            new KeyValuePair<int, string>(239, "ERASE"),
            new KeyValuePair<int, string>(240, "AT"),
            new KeyValuePair<int, string>(241, "BASE"),
            new KeyValuePair<int, string>(242, "TEMPORARY"),
            new KeyValuePair<int, string>(243, "VARIABLE"),
            new KeyValuePair<int, string>(244, "RELATIVE"),
            new KeyValuePair<int, string>(245, "INTERNAL"),
            new KeyValuePair<int, string>(246, "SEQUENTIAL"),
            new KeyValuePair<int, string>(247, "OUTPUT"),
            new KeyValuePair<int, string>(248, "UPDATE"),
            new KeyValuePair<int, string>(249, "APPEND"),
            new KeyValuePair<int, string>(250, "FIXED"),
            new KeyValuePair<int, string>(251, "PERMANENT"),
            new KeyValuePair<int, string>(252, "TAB"),
            new KeyValuePair<int, string>(253, "#"),
            new KeyValuePair<int, string>(254, "VALIDATE")
        };
    }
}
