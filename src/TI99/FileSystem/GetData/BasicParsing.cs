/*
 * Turns a tokenized BASIC program image into a text listing, one numbered line per entry of its
 * line number table. ParseBasic checks the 8-byte header, reads the table backwards into ascending
 * line order, maps each line's memory address to a file offset, and hands the line bytes through
 * GetProgramLine to ReplaceBasicTokens. ReplaceBasicTokens walks the bytes as a small state
 * machine: it copies literal characters, expands one-byte tokens through ReplaceSingleToken, and
 * collects strings and line number references before decoding them. Spacing is chosen from the
 * text built so far and the static lastAction, and tokens met along the way set static flags that
 * pick the returned file type.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Web99.ByteOperations;
using Web99.TI99.FileTypes;

namespace Web99.TI99.FileSystem.GetData
{
    /// <summary>
    /// All members are static and the parse keeps its state in static fields, so each ParseBasic
    /// call overwrites the values the previous call left behind.
    /// </summary>
    public static class BasicParsing
    {
        /// <summary>
        /// Header word at offset 0; ParseBasic accepts the file only when it equals the start
        /// address XOR the end address.
        /// </summary>
        private static int _lineNumberTableXorChecksum;
        /// <summary>
        /// Header word at offset 2: the memory address of the last byte of the line number table,
        /// the numerically higher of the two addresses.
        /// </summary>
        private static int _lineNumberTableStartAddress;
        /// <summary>
        /// Header word at offset 4: the memory address of the first byte of the table, which sits
        /// at file offset 8; program line addresses are turned into file offsets relative to it.
        /// </summary>
        private static int _lineNumberTableEndAddress;
        /// <summary>
        /// Byte count of the table with both addresses counted inclusively; each entry takes 4
        /// bytes.
        /// </summary>
        private static int _lineNumberTableLength;

        /// <summary>
        /// Reset at the start of every ParseBasic call; together with tiExtendedBasic it chooses
        /// which type ParseBasic returns.
        /// </summary>
        private static bool tiBasic = false;
        /// <summary>
        /// Set by ReplaceSingleToken for tokens it treats as Extended BASIC and by
        /// IdentifyBasicVersionFromSubProgram for listed CALL names. Once set it stays set for the
        /// rest of the program, so one such token on any line makes ParseBasic return
        /// TiExtendedBasic.
        /// </summary>
        private static bool tiExtendedBasic = false;
        /// <summary>
        /// Kind of the previous item on the line being decoded: "AsciiChar", "SingleToken",
        /// "QuotedOrUnQuotedString" or "LineNumberReference". ReplaceSingleToken reads it before
        /// ReplaceBasicTokens updates it, so inside ReplaceSingleToken it still describes the item
        /// before the current token.
        /// </summary>
        private static string lastAction = string.Empty;

        /// <summary>
        /// Names following CALL that mark the program as Extended BASIC; the trimmed name must
        /// match exactly, including case.
        /// </summary>
        private static string[] _tiExtendedBasicSubPrograms = new string[] { "CHARPAT", "CHARSET", "COINC", "DELSPRITE", "DISTANCE", "ERR", "INIT", "LINK", "LOAD", "LOCATE", "MAGNIFY", "MOTION", "PATTERN", "PEEK", "POSITION", "SAY", "SPGET", "SPRITE", "VERSION" };

        /// <summary>
        /// Returns null whenever a check fails: fewer than 8 bytes, an end address not below the
        /// start, a wrong checksum, a buffer too short for the table, line numbers that fall, or a
        /// line offset or length outside the buffer.
        /// </summary>
        public static FileTypeBase ParseBasic(byte[] binary)
        {
            // Both flags are static, so they are cleared here to keep the previous file's tokens
            // from deciding this file's type.
            tiBasic = false;
            tiExtendedBasic = false;

            // The header is four big-endian words: checksum, table start, table end and end of
            // available memory.
            if (binary.Length < 8)
                return null;

            // Both addresses are read big-endian through GetIntegerFromWord.
            _lineNumberTableStartAddress = GetIntegerFromWord(GetLineNumberTableStart(binary));
            _lineNumberTableEndAddress = GetIntegerFromWord(GetLineNumberTableEnd(binary));

            // these are reversed, as the start is numerically higher than the end
            if (_lineNumberTableEndAddress >= _lineNumberTableStartAddress)
                return null;

            // Example: an end of 0x37C0 and a start of 0x37C7 require a checksum word of 0x0007.
            _lineNumberTableXorChecksum = GetIntegerFromWord(GetWord(binary, 0));

            if (!AuthenticateBasicHeader(_lineNumberTableStartAddress, _lineNumberTableEndAddress, _lineNumberTableXorChecksum))
                return null;

            // Example: start 0x37C7 and end 0x37C0 give 0x37C7 - 0x37C0 + 1 = 8 bytes, two
            // entries.
            _lineNumberTableLength = _lineNumberTableStartAddress - _lineNumberTableEndAddress + 1;

            // the line number table starts after the 8 byte header and is read up to its last word
            if (binary.Length < _lineNumberTableLength + 8)
                return null;

            // Keyed by a running counter from 1, so the sorted keys follow reading order; each
            // value pairs a line's memory address with its line number.
            var lineNumberTableLookUp = new SortedDictionary<int, KeyValuePair<int /* start address */, int /* line number */>>();

            int counter = 1;
            // Each 4-byte entry holds a line number word then an address word, and entries are
            // read from the last one back to the first at offset 8. With a table length of 8 the
            // loop reads i = 12 and then i = 8, touching offsets up to 15, which the length check
            // above guarantees.
            for (int i = _lineNumberTableLength + 4; i >= 8; i -= 4)
            {
                var lineNumber = GetIntegerFromWord(GetWord(binary, i));
                var address = GetIntegerFromWord(GetWord(binary, i + 2));

                // Read backwards, the line numbers must never fall; a number smaller than the one
                // before rejects the file, while equal numbers pass.
                if (counter > 1)
                    if (lineNumber < lineNumberTableLookUp[counter - 1].Value)
                        return null;

                var line = new KeyValuePair<int, int>(address, lineNumber);
                lineNumberTableLookUp.Add(counter, line);
                counter++;
            }

            // Keyed by the same counter as the lookup table, one decoded line per entry.
            var disassembledListing = new Dictionary<int, string>();

            foreach (KeyValuePair<int, KeyValuePair<int, int>> line in lineNumberTableLookUp)
            {
                KeyValuePair<int, int> lineNumberTableLine = line.Value;
                // The table's first byte (address end) is at file offset 8, so address a is at a -
                // end + 8, and one less is the byte before the line text, its length byte.
                // Example: end 0x37C0 and a line address of 0x3800 give start 71.
                var start = lineNumberTableLine.Key - _lineNumberTableEndAddress + 7;
                if (start >= binary.Length || start < 0)
                    return null;
                // The length byte counts the bytes after it, so this is the offset of the line's
                // final byte, which GetProgramLine leaves out. A length of 0 gives the same offset
                // as start and is refused below.
                var nextProgramLineOffset = start + binary[start];

                if (nextProgramLineOffset == start || nextProgramLineOffset > binary.Length)
                    return null;

                var programLine = GetProgramLine(binary, start, nextProgramLineOffset);

                // Line number, one space, then the decoded text.
                var decompiledLine = string.Format("{0} {1}", line.Value.Value.ToString(), programLine);

                disassembledListing.Add(line.Key, decompiledLine);

            }

            string basicProgram = string.Empty;

            foreach (var progLine in disassembledListing)
            {
                // Each line ends with CR LF; the pair after the last line is removed below.
                basicProgram += string.Format("{0}\r\n", progLine.Value);
            }

            if (basicProgram.EndsWith("\r\n"))
                basicProgram = basicProgram.Substring(0, basicProgram.Length - 2);

            // Checked in this order so that with both flags set the plain FileTypeBase is
            // returned; the Extended BASIC flag alone gives TiExtendedBasic and anything else
            // TiBasic.
            if (tiExtendedBasic && tiBasic)
                return new FileTypeBase(basicProgram);

            if (tiExtendedBasic)
                return new TiExtendedBasic(basicProgram);

            return new TiBasic(basicProgram);
        }

        /// <summary>
        /// All three values are 16-bit words read big-endian, so the comparison is on whole word
        /// values.
        /// </summary>
        private static bool AuthenticateBasicHeader(int start, int end, int checksum)
        {
            // XOR operation on two program line table addresses yields checksum of the program start line table
            int counter = start ^ end;
            return counter == checksum;
        }

        /// <summary>
        /// Gets the program line.
        /// </summary>
        public static string GetProgramLine(byte[] program, int start, int end)
        {
            // The byte at start is the length byte and the byte at end is left out, hence the
            // minus one. Example: start 40 and end 45 copy offsets 41 to 44, four bytes; end equal
            // to start + 1 gives an empty line.
            int length = end - start - 1;
            var line = new byte[length];

            Buffer.BlockCopy(program, start + 1, line, 0, length);

            return ReplaceBasicTokens(line);
        }

        /// <summary>
        /// Turns Basic Tokens into a displayable command
        /// </summary>
        /// <returns>Decoded command</returns>
        public static string ReplaceBasicTokens(byte[] command)
        {
            // lastAction is static, so it is cleared here to stop the previous line's last item
            // from changing the spacing of this line's first.
            lastAction = string.Empty;

            string replacedCommand = string.Empty;
            // True while the bytes of a quoted (199) or unquoted (200) string are being collected.
            bool startQuotedOrUnquotedString = false;
            // True while the two bytes after a 201 marker are being collected as a line number.
            bool startLineNumberRef = false;
            // Holds the marker byte followed by the string text, or the two line number bytes.
            byte[] currentStreamedToken = new byte[0];
            // The string's declared length, taken from the byte after the marker; 0 until that
            // byte has been read.
            int prechar = 0;

            foreach (byte ascii in command)
            {
                // Example: 201 followed by 0x00 and 0x64 appends "100 "; the trailing space is
                // dropped by a following punctuation token or at the end of the line.
                if (startLineNumberRef)
                {
                    currentStreamedToken = currentStreamedToken.ExtendByteArrayWithByte(ascii);

                    if (currentStreamedToken.Length > 1)
                    {
                        replacedCommand += ReplaceLineNumberReference(currentStreamedToken);
                        replacedCommand += " ";

                        startLineNumberRef = false;
                        lastAction = "LineNumberReference";
                        prechar = 0;
                        currentStreamedToken = new byte[0];
                    }

                    continue;
                }

                if (startQuotedOrUnquotedString)
                {
                    // The first byte after the marker is the length and is not stored. A length of
                    // 0 means an empty string: the code falls through, stores the 0, and the token
                    // of length 2 already exceeds 0, so it ends at once and a quoted one lists as
                    // "".
                    if (currentStreamedToken.Length == 1 && prechar == 0)
                    {
                        prechar = ascii;
                        if (prechar != 0)
                            continue;
                    }

                    currentStreamedToken = currentStreamedToken.ExtendByteArrayWithByte(ascii);

                    // The token holds the marker plus the text, so it is complete once its length
                    // passes the declared length. Example: 199, 3, 'A', 'B', 'C' completes on 'C'
                    // with length 4 and decodes to "ABC" in quotes with a trailing space.
                    if (currentStreamedToken.Length > prechar)
                    {
                        var convertedToken = ReplaceMultiCharToken(currentStreamedToken);

                        // A space goes before the string unless the text so far is empty, ends
                        // with one of these operators or separators, or the string is quoted.
                        if (!replacedCommand.EndsWith("-") &
                            !replacedCommand.EndsWith(" ") &
                            !replacedCommand.EndsWith("(") &
                            !replacedCommand.EndsWith(",") &
                            !replacedCommand.EndsWith("#") &
                            !replacedCommand.EndsWith("*") &
                            !replacedCommand.EndsWith("=") &
                            !replacedCommand.EndsWith("/") &
                            !replacedCommand.EndsWith("+") &
                            !replacedCommand.EndsWith(":") &
                            !replacedCommand.EndsWith("<") &
                            !replacedCommand.EndsWith(">") &
                            !replacedCommand.EndsWith("^") &
                            !replacedCommand.EndsWith(";") &
                            !(replacedCommand.Length == 0) &
                            !(convertedToken.StartsWith("\"")))
                            replacedCommand += " ";

                        if ((!convertedToken.StartsWith("\"") & (replacedCommand.EndsWith("REC") |
                                                                 replacedCommand.EndsWith("BASE") |
                                                                 replacedCommand.EndsWith("VARIABLE") |
                                                                 replacedCommand.EndsWith("RELATIVE") |
                                                                 replacedCommand.EndsWith("FIXED") |
                                                                 replacedCommand.EndsWith("OR") |
                                                                 replacedCommand.EndsWith("AND") |
                                                                 replacedCommand.EndsWith("BEEP"))))
                        {
                            replacedCommand += " ";
                        }

                        // When one string follows another, a quoted one has the previous string's
                        // trailing space removed, so the two are written with no gap.
                        if ((convertedToken.StartsWith("\"") & lastAction == "QuotedOrUnQuotedString") & replacedCommand.EndsWith(" "))
                            replacedCommand = replacedCommand.Substring(0, replacedCommand.Length - 1);

                        // Called before the token is appended so the text still ends with "CALL "
                        // when the token is a subprogram name.
                        IdentifyBasicVersionFromSubProgram(replacedCommand, convertedToken);
                        replacedCommand += convertedToken;

                        startQuotedOrUnquotedString = false;
                        lastAction = "QuotedOrUnQuotedString";
                        prechar = 0;
                        currentStreamedToken = new byte[0];
                    }

                    continue;
                }

                // Bytes 0 to 127 are literal characters such as names, digits and spaces; higher
                // bytes are tokens or markers.
                if (ascii <= 127)
                {
                    // A keyword appended without a trailing space gets one before the next
                    // non-space character, so REC followed by X lists as "REC X" rather than
                    // "RECX". EndsWith("OR") also matches text ending in XOR.
                    if (ascii != 32 & lastAction == "SingleToken" && !replacedCommand.EndsWith(" "))
                        if (replacedCommand.EndsWith("REC") | replacedCommand.EndsWith("VARIABLE") |
                            replacedCommand.EndsWith("RELATIVE") | replacedCommand.EndsWith("FIXED") |
                            replacedCommand.EndsWith("AND") | replacedCommand.EndsWith("NOT") |
                            replacedCommand.EndsWith("OR") | replacedCommand.EndsWith("XOR") |
                            replacedCommand.EndsWith("BEEP"))
                            replacedCommand += " ";

                    // Right after the REM token a space is added before the remark text unless the
                    // next character is a space, '=', '+' or '@' (codes 32, 61, 43, 64); later
                    // characters have lastAction "AsciiChar" and get no extra space.
                    if ((ascii != 32 & ascii != 61 & ascii != 43 & ascii != 64) &
                        (replacedCommand.EndsWith("REM") & lastAction == "SingleToken"))
                        replacedCommand += " ";

                    replacedCommand += (char)ascii;
                    lastAction = "AsciiChar";
                }
                else if (!(ascii == 199 | ascii == 200 | ascii == 201))
                {
                    replacedCommand = ReplaceSingleToken(ascii, replacedCommand);
                    lastAction = "SingleToken";
                }
                else
                {
                    // The buffer and declared length are reset for each of the three markers
                    // before a new string or line number starts.
                    if (ascii == 199 | ascii == 200 | ascii == 201)
                    {
                        prechar = 0;
                        currentStreamedToken = new byte[0];
                    }

                    // The marker is kept as the token's first byte so ReplaceMultiCharToken can
                    // tell quoted from unquoted.
                    if (ascii == 199 | ascii == 200)
                    {
                        currentStreamedToken = currentStreamedToken.ExtendByteArrayWithByte(ascii);
                        startQuotedOrUnquotedString = true;
                    }

                    // A 201 only sets the flag; the buffer was already emptied above, so the next
                    // two bytes form the number.
                    if (ascii == 201)
                        startLineNumberRef = true;
                }
            }

            // Only one trailing space is removed; strings and line numbers always leave one
            // behind.
            if (replacedCommand.EndsWith(" "))
                replacedCommand = replacedCommand.Substring(0, replacedCommand.Length - 1);

            return replacedCommand;
        }

        /// <summary>
        /// The two bytes are read big-endian: 0x01 0xF4 gives "500".
        /// </summary>
        private static string ReplaceLineNumberReference(byte[] token)
        {
            return string.Format("{0}", GetIntegerFromWord(token));
        }

        /// <summary>
        /// Decodes the collected marker-plus-text bytes to a display string that always ends in a
        /// space, wrapped in double quotes when the marker is 199.
        /// </summary>
        private static string ReplaceMultiCharToken(byte[] token)
        {
            // Each byte is decoded on its own with code page 850.
            var encoding = Encoding.GetEncoding(850);
            var convertedToken = string.Empty;
            // Only the first byte is the marker, 199 for a quoted string; the text after it is taken
            // as it is, but for a 0, which is also the length byte of an empty string.
            var quoted = token[0] == 199;

            for (var i = 1; i < token.Length; i++)
            {
                var b = token[i];
                if (b != 0)
                {
                    // Inside a quoted string each quote byte is written twice, so text HE"Y lists
                    // as "HE""Y"; in an unquoted string it stays single.
                    if ((b == 34) && quoted != false)
                        convertedToken += "\"\"";
                    else
                        convertedToken += encoding.GetString(new[] { b });
                }
            }

            // The trailing space is removed later by a following punctuation token or at the end
            // of the line.
            if (quoted)
                convertedToken = string.Format("\"{0}\" ", convertedToken);
            else
                convertedToken = string.Format("{0} ", convertedToken);
            return convertedToken;
        }

        /// <summary>
        /// Appends one token's text to replaced and returns the result. Keywords that open a clause
        /// add a leading space unless the text is empty or already ends in a space (or, for most,
        /// ')'); punctuation and operators mostly drop a preceding space instead. Cases that set
        /// tiExtendedBasic mark the program for ParseBasic as Extended BASIC.
        /// </summary>
        private static string ReplaceSingleToken(int ascii, string replaced)
        {
            switch (ascii)
            {
                case 129:
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "ELSE ";
                    break;
                // Besides ')' and a space, ';' also suppresses the leading space for this token.
                case 130:
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith(";") | replaced.Length == 0))
                        replaced += " ";
                    tiExtendedBasic = true;
                    replaced += ":: ";
                    break;
                case 131:
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    tiExtendedBasic = true;
                    replaced += "!";
                    break;
                case 132:
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "IF ";
                    break;
                // Unlike IF or THEN, GO, GOTO and GOSUB also add a space after ')', so text ending
                // in ")" gets a gap before them.
                case 133:
                    if (!(replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "GO ";
                    break;
                case 134:
                    if (!(replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "GOTO ";
                    break;
                case 135:
                    if (!(replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "GOSUB ";
                    break;
                // Plain statement keywords add a trailing space and no leading one, relying on the
                // text before them to end in a space or be empty.
                case 136:
                    // RETURN
                    replaced += "RETURN ";
                    break;
                case 137:
                    // DEF
                    replaced += "DEF ";
                    break;
                case 138:
                    // DIM
                    replaced += "DIM ";
                    break;
                case 139:
                    // END
                    replaced += "END ";
                    break;
                case 140:
                    // FOR
                    replaced += "FOR ";
                    break;
                case 141:
                    // LET
                    replaced += "LET ";
                    break;
                case 142:
                    // BREAK
                    replaced += "BREAK ";
                    break;
                case 143:
                    // UNBREAK
                    replaced += "UNBREAK ";
                    break;
                case 144:
                    // TRACE
                    replaced += "TRACE ";
                    break;
                case 145:
                    // UNTRACE
                    replaced += "UNTRACE ";
                    break;
                case 146:
                    // INPUT
                    replaced += "INPUT ";
                    break;
                case 147:
                    // DATA
                    replaced += "DATA ";
                    break;
                case 148:
                    // RESTORE
                    replaced += "RESTORE ";
                    break;
                case 149:
                    // RANDOMIZE
                    replaced += "RANDOMIZE ";
                    break;
                case 150:
                    // NEXT
                    replaced += "NEXT ";
                    break;
                case 151:
                    // READ
                    replaced += "READ ";
                    break;
                case 152:
                    // STOP
                    replaced += "STOP ";
                    break;
                case 153:
                    // DELETE
                    replaced += "DELETE ";
                    break;
                // REM gets no trailing space here; ReplaceBasicTokens adds one before the remark
                // text when needed.
                case 154:
                    // REM
                    replaced += "REM";
                    break;
                case 155:
                    // ON
                    replaced += "ON ";
                    break;
                case 156:
                    // PRINT
                    replaced += "PRINT ";
                    break;
                case 157:
                    // CALL
                    replaced += "CALL ";
                    break;
                case 158:
                    // OPTION
                    replaced += "OPTION ";
                    break;
                case 159:
                    // OPEN
                    replaced += "OPEN ";
                    break;
                case 160:
                    // CLOSE
                    replaced += "CLOSE ";
                    break;
                case 161:
                    // SUB
                    replaced += "SUB ";
                    break;
                case 162:
                    // DISPLAY
                    replaced += "DISPLAY ";
                    break;
                case 163:
                    // IMAGE
                    tiExtendedBasic = true;
                    replaced += "IMAGE ";
                    break;
                case 164:
                    // ACCEPT
                    tiExtendedBasic = true;
                    replaced += "ACCEPT ";
                    break;
                case 165:
                    // ERROR
                    tiExtendedBasic = true;
                    replaced += "ERROR ";
                    break;
                case 166:
                    // WARNING
                    tiExtendedBasic = true;
                    replaced += "WARNING ";
                    break;
                case 167:
                    // SUBEXIT
                    tiExtendedBasic = true;
                    replaced += "SUBEXIT ";
                    break;
                case 168:
                    // SUBEND
                    tiExtendedBasic = true;
                    replaced += "SUBEND ";
                    break;
                case 169:
                    // RUN
                    tiExtendedBasic = true;
                    replaced += "RUN ";
                    break;
                case 170:
                    // LINPUT
                    tiExtendedBasic = true;
                    replaced += "LINPUT ";
                    break;
                // LIBRARY, INTEGER and REAL are appended without a trailing space; a following
                // string token adds one, since the text then ends in a letter.
                case 171:
                    // LIBRARY
                    tiExtendedBasic = true;
                    replaced += "LIBRARY";
                    break;
                case 174:
                    // INTEGER
                    tiExtendedBasic = true;
                    replaced += "INTEGER";
                    break;
                case 175:
                    // REAL
                    tiExtendedBasic = true;
                    replaced += "REAL";
                    break;
                case 176:
                    // THEN
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "THEN ";
                    break;
                case 177:
                    // TO
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "TO ";
                    break;
                case 178:
                    // STEP 
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "STEP ";
                    break;
                // The space left by the previous item is dropped before a comma, except after
                // USING, DATA, DISPLAY or INPUT, whose own trailing space stays, giving "DATA ,".
                case 179:
                    // ,
                    if (replaced.EndsWith(" ") & !replaced.EndsWith("USING ") & !replaced.EndsWith("DATA ") &
                        !replaced.EndsWith("DISPLAY ") & !replaced.EndsWith("INPUT "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += ",";
                    break;
                case 180:
                    // ;
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += ";";
                    break;
                // After the space is dropped, one is put back when the text ends in ':' or PRINT,
                // giving "PRINT :" and ": :" rather than "PRINT:" and "::".
                case 181:
                    // :
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    if (replaced.EndsWith(":") | replaced.EndsWith("PRINT"))
                        replaced += " ";

                    replaced += ":";
                    break;
                case 182:
                    // )
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += ")";
                    break;
                // The space is kept only after IF, giving "IF (", while a string token's trailing
                // space before ( is removed.
                case 183:
                    // (
                    if (replaced.EndsWith(" ") & !replaced.EndsWith("IF "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += "(";
                    break;
                case 184:
                    // AMPERSAND
                    replaced += "&";
                    break;
                // OR, AND, XOR and NOT get a leading space unless the text is empty or ends in
                // ')', a space, '/', ',' or '+'; they get no trailing space, which
                // ReplaceBasicTokens adds before a following character or string.
                case 186:
                    // OR
                    tiExtendedBasic = true;
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith("/") |
                          replaced.EndsWith(",") | replaced.EndsWith("+") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "OR";
                    break;
                case 187:
                    // AND
                    tiExtendedBasic = true;
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith("/") |
                          replaced.EndsWith(",") | replaced.EndsWith("+") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "AND";
                    break;
                case 188:
                    // XOR
                    tiExtendedBasic = true;
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith("/") |
                          replaced.EndsWith(",") | replaced.EndsWith("+") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "XOR";
                    break;
                case 189:
                    // NOT
                    tiExtendedBasic = true;
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith("/") |
                          replaced.EndsWith(",") | replaced.EndsWith("+") | replaced.Length == 0))
                        replaced += " ";
                    replaced += "NOT";
                    break;
                case 190:
                    // =
                    // drops the space written after a quoted or unquoted string
                    if (replaced.EndsWith(" ") & lastAction == "QuotedOrUnQuotedString")
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += "=";
                    break;
                case 191:
                    // <
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += "<";
                    break;
                case 192:
                    // >
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += ">";
                    break;
                case 193:
                    // +
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += "+";
                    break;
                // The space is kept after TO and STEP so a negative value lists as "TO -1" or
                // "STEP -2"; elsewhere the minus joins the text before it.
                case 194:
                    // -
                    if (replaced.EndsWith(" ") & !replaced.EndsWith("TO ") & !replaced.EndsWith("STEP "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += "-";
                    break;
                case 195:
                    // *
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += "*";
                    break;
                case 196:
                    // /
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += "/";
                    break;
                case 197:
                    // ^
                    if (replaced.EndsWith(" "))
                        replaced = replaced.Substring(0, replaced.Length - 1);
                    replaced += "^";
                    break;
                // Function names get neither a leading nor a trailing space, so a following (
                // token joins them directly.
                case 202:
                    // EOF
                    replaced += "EOF";
                    break;
                case 203:
                    // ABS
                    replaced += "ABS";
                    break;
                case 204:
                    // ATN
                    replaced += "ATN";
                    break;
                case 205:
                    // COS
                    replaced += "COS";
                    break;
                case 206:
                    // EXP
                    replaced += "EXP";
                    break;
                case 207:
                    // INT
                    replaced += "INT";
                    break;
                case 208:
                    // LOG
                    replaced += "LOG";
                    break;
                case 209:
                    // SGN
                    replaced += "SGN";
                    break;
                case 210:
                    // SIN
                    replaced += "SIN";
                    break;
                case 211:
                    // SQR
                    replaced += "SQR";
                    break;
                case 212:
                    // TAN
                    replaced += "TAN";
                    break;
                case 213:
                    // LEN
                    replaced += "LEN";
                    break;
                case 214:
                    // CHR$
                    replaced += "CHR$";
                    break;
                case 215:
                    // RND
                    replaced += "RND";
                    break;
                case 216:
                    // SEG$
                    replaced += "SEG$";
                    break;
                case 217:
                    // POS
                    replaced += "POS";
                    break;
                case 218:
                    // VAL
                    replaced += "VAL";
                    break;
                case 219:
                    // STR$
                    replaced += "STR$";
                    break;
                case 220:
                    // ASC
                    replaced += "ASC";
                    break;
                case 221:
                    // PI
                    tiExtendedBasic = true;
                    replaced += "PI";
                    break;
                // REC has no trailing space; ReplaceBasicTokens adds one before a following
                // character or string.
                case 222:
                    // REC
                    replaced += "REC";
                    break;
                case 223:
                    // MAX
                    tiExtendedBasic = true;
                    replaced += "MAX";
                    break;
                case 224:
                    // MIN
                    tiExtendedBasic = true;
                    replaced += "MIN";
                    break;
                case 225:
                    // RPT$
                    tiExtendedBasic = true;
                    replaced += "RPT$";
                    break;
                case 226:
                    // UPRC$
                    tiExtendedBasic = true;
                    replaced += "UPRC$";
                    break;
                case 227:
                    // STATUS
                    tiExtendedBasic = true;
                    replaced += "STATUS";
                    break;
                case 228:
                    // TIME$
                    tiExtendedBasic = true;
                    replaced += "TIME$";
                    break;
                case 229:
                    // DAT$
                    tiExtendedBasic = true;
                    replaced += "DAT$";
                    break;
                case 230:
                    // INTG
                    tiExtendedBasic = true;
                    replaced += "INTG";
                    break;
                case 231:
                    // ALPHA
                    tiExtendedBasic = true;
                    replaced += "ALPHA";
                    break;
                case 232:
                    // NUMERIC
                    tiExtendedBasic = true;
                    replaced += "NUMERIC";
                    break;
                case 233:
                    // DIGIT
                    tiExtendedBasic = true;
                    replaced += "DIGIT";
                    break;
                case 234:
                    // UALPHA
                    tiExtendedBasic = true;
                    replaced += "UALPHA";
                    break;
                // SIZE, ALL, USING, ERASE and VALIDATE add a leading space only after the listed
                // keywords, since those are appended without a trailing one.
                case 235:
                    // SIZE
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("ALL") | replaced.EndsWith("BEEP"))
                        replaced += " ";
                    replaced += "SIZE";
                    break;
                case 236:
                    // ALL
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("ERASE"))
                        replaced += " ";
                    replaced += "ALL";
                    break;
                case 237:
                    // USING
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("ALL") | replaced.EndsWith("NOT") | replaced.EndsWith("AND") |
                        replaced.EndsWith("OR") | replaced.EndsWith("XOR"))
                        replaced += " ";
                    replaced += "USING ";
                    break;
                case 238:
                    // BEEP
                    tiExtendedBasic = true;
                    replaced += "BEEP";
                    break;
                case 239:
                    // ERASE
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("BEEP"))
                        replaced += " ";
                    replaced += "ERASE";
                    break;
                case 240:
                    // AT
                    tiExtendedBasic = true;
                    replaced += "AT";
                    break;
                case 241:
                    // BASE
                    replaced += "BASE";
                    break;
                case 242:
                    // TEMPORARY
                    tiExtendedBasic = true;
                    replaced += "TEMPORARY";
                    break;
                case 243:
                    // VARIABLE
                    tiExtendedBasic = true;
                    replaced += "VARIABLE";
                    break;
                case 244:
                    // RELATIVE
                    tiExtendedBasic = true;
                    replaced += "RELATIVE";
                    break;
                case 245:
                    // INTERNAL
                    replaced += "INTERNAL";
                    break;
                case 246:
                    // SEQUENTIAL
                    tiExtendedBasic = true;
                    replaced += "SEQUENTIAL";
                    break;
                case 247:
                    // OUTPUT
                    replaced += "OUTPUT";
                    break;
                case 248:
                    // UPDATE
                    tiExtendedBasic = true;
                    replaced += "UPDATE";
                    break;
                case 249:
                    // APPEND
                    tiExtendedBasic = true;
                    replaced += "APPEND";
                    break;
                case 250:
                    // FIXED
                    replaced += "FIXED";
                    break;
                case 251:
                    // PERMANENT
                    tiExtendedBasic = true;
                    replaced += "PERMANENT";
                    break;
                case 252:
                    // TAB
                    replaced += "TAB";
                    break;
                // A space goes before '#' only when the item before it was a literal character.
                case 253:
                    // #
                    if (lastAction == "AsciiChar")
                        replaced += " ";
                    replaced += "#";
                    break;
                case 254:
                    // VALIDATE
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("BEEP"))
                        replaced += " ";
                    replaced += "VALIDATE";
                    break;
            }

            return replaced;
        }

        /// <summary>
        /// Copies tablelength bytes from offset 8, where the table begins; Buffer.BlockCopy throws
        /// ArgumentException if the program is shorter than 8 + tablelength.
        /// </summary>
        public static byte[] GetLineNumberTable(byte[] program, int tablelength)
        {
            var table = new byte[tablelength];
            Buffer.BlockCopy(program, 8, table, 0, tablelength);
            return table;
        }

        /// <summary>
        /// Returns the raw two bytes; pass them to GetIntegerFromWord for the address.
        /// </summary>
        public static byte[] GetLineNumberTableStart(byte[] program)
        {
            return GetWord(program, 2);
        }

        public static byte[] GetLineNumberTableEnd(byte[] program)
        {
            return GetWord(program, 4);
        }

        /// <summary>
        /// Word at offset 6, the last of the four header words.
        /// </summary>
        public static byte[] GetEndOfAvailableMemory(byte[] program)
        {
            return GetWord(program, 6);
        }

        /// <summary>
        /// Buffer.BlockCopy throws ArgumentException when fewer than two bytes remain after offset;
        /// ParseBasic checks lengths first for the header and table reads.
        /// </summary>
        public static byte[] GetWord(byte[] binary, int offset)
        {
            var output = new byte[2];
            Buffer.BlockCopy(binary, offset, output, 0, 2);
            return output;
        }

        /// <summary>
        /// Reads a big-endian 16-bit value.
        /// </summary>
        public static int GetIntegerFromWord(byte[] input)
        {
            // Example: 0x37 0xC7 gives 55 * 256 + 199 = 14279.
            return input[0] * 256 + input[1];
        }

        /// <summary>
        /// Called with the text before a string token and the token itself. Example: "CALL " and
        /// "SPRITE " trim to SPRITE, which is listed, so tiExtendedBasic is set; a quoted token
        /// keeps its quotes and does not match.
        /// </summary>
        public static void IdentifyBasicVersionFromSubProgram(string commandFirstPart, string commandSecondPart)
        {
            if (!commandFirstPart.EndsWith("CALL "))
                return;

            if (Array.IndexOf<string>(_tiExtendedBasicSubPrograms, (commandSecondPart ?? string.Empty).Trim()) > -1)
                tiExtendedBasic = true;
        }
    }
}
