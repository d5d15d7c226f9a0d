/*
 * Turns a tokenized BASIC program image held in a byte array into listing text, one line per line
 * number. ParseBasic reads two big-endian address words from the header and turns them into array
 * offsets. It walks the line number table between them into a sorted map, then decodes each line's
 * bytes through GetProgramLine and ReplaceBasicTokens. ReplaceBasicTokens hands keyword bytes to
 * ReplaceSingleToken, strings to ReplaceMultiCharToken and two-byte line references to
 * ReplaceLineNumberReference. Decoding state lives in static fields: lastAction is passed between
 * the token methods to guide spacing, and tiExtendedBasic is set whenever an extended-dialect
 * keyword or subprogram name appears.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Win32.SafeHandles;

using Web99.ByteOperations;    


namespace Web99.TI99.FileSystem.GetData {
    /// <summary>
    /// ParseBasic is the entry point; it resets the dialect flags and drives every other decoding
    /// method here.
    /// </summary>
    public static class BasicDecode 
    {

        private static int _lineNumberTableXorChecksum;
        /// <summary>
        /// Start and end of the line number table, first as raw header words and then, after 24576
        /// is subtracted, as offsets into the byte array; a valid table has the start above the
        /// end.
        /// </summary>
        private static int _lineNumberTableStartAddress;
        private static int _lineNumberTableEndAddress;
        private static int _lineNumberTableLength;

       

        /// <summary>
        /// Returns null when the array is shorter than 23 bytes or the end address is not below the
        /// start. Returns "not Basic" when either offset falls outside the array. Otherwise returns
        /// the decoded lines in ascending line number order, joined by CRLF, or an empty string
        /// when the table holds no complete entry.
        /// </summary>
        public static string ParseBasic(byte[] binary) {

            // initialize decoding state variables.
            tiBasic = false;
            // Cleared on each call because the token methods only ever set it to true; without the
            // reset, a previous program's extended tokens would mark this one as well.
            tiExtendedBasic = false;

            // The table addresses are read from offsets 19 to 22.
            if (binary.Length < 23) return null;


            // Both words are big-endian: bytes 0x61 and 0x23 at offsets 21 and 22 give 24867,
            // which becomes offset 291 after the subtraction below.
            _lineNumberTableStartAddress = GetIntegerFromWord(GetLineNumberTableStart(binary));
            _lineNumberTableEndAddress = GetIntegerFromWord(GetLineNumberTableEnd(binary));

            // The same 24576 is taken off each line pointer later, so the header addresses and the
            // line pointers both become indexes into binary.
            _lineNumberTableStartAddress -= 24576; // remove memory offset
            _lineNumberTableEndAddress -= 24576;


            // The table runs from a lower end address up to a higher start address, so an end at
            // or above the start gives null rather than the "not Basic" text.
            if (_lineNumberTableEndAddress >= _lineNumberTableStartAddress) return null;

            // The table is read up to and including the start offset, which must lie in the array.
            if (_lineNumberTableStartAddress <= 0 || _lineNumberTableStartAddress >= binary.Length) {
                // Unlike the null results, these cases return a text; a start word of 24576 or
                // less lands here because its offset becomes 0 or negative.
                return "not Basic";
            }

            // The end offset may equal binary.Length but the start may not, since the start byte
            // itself is read by the table walk.
            if (_lineNumberTableEndAddress <= 0 || _lineNumberTableEndAddress > binary.Length) {
                return "not Basic";
            }


            // Inclusive span: a start offset of 300 and an end of 280 give 21 bytes.
            _lineNumberTableLength = _lineNumberTableStartAddress - _lineNumberTableEndAddress + 1;
            if (binary.Length < _lineNumberTableLength) return null;



            // Sorted by line number, so the listing comes out ascending whatever order the entries
            // have in memory; each value collects every pointer seen for that line number.
            SortedDictionary<Int32, Int32[]> _lineNumberTable = new SortedDictionary<int, int[]> ();

            int linenumber;
            int endaddress;

            // Entries are 4 bytes each (line number word, then pointer word) and are walked from
            // the high end downward. Starting at start-3 means the first entry is read at start-3
            // and start-1; the last one is read at end and end+2.
            for (int p = _lineNumberTableStartAddress - 3; p >= _lineNumberTableEndAddress; p = p - 4) {

                linenumber = BasicDecode.GetIntegerFromWord(BasicDecode.GetWord(binary, p)); //Get the linenumber
                endaddress = BasicDecode.GetIntegerFromWord(BasicDecode.GetWord(binary, p + 2)); // get the line end address

                // Extends the address array if there is already a line definition pointer
                if (_lineNumberTable.ContainsKey(linenumber)) {
                    int[] oldAddresses = _lineNumberTable[linenumber];
                    int[] newAddresses = new int[oldAddresses.Length + 1];

                    oldAddresses.CopyTo(newAddresses, 0);
                    newAddresses.SetValue(endaddress, newAddresses.Length - 1);

                    // The grown array replaces the old one under the same key, so the sorted order
                    // is unchanged.
                    _lineNumberTable.Remove(linenumber);
                    _lineNumberTable.Add(linenumber, newAddresses);
                }
                else {
                    // The first entry for a line number starts a one-element pointer array.
                    _lineNumberTable.Add(linenumber, new int[] { endaddress });
                }
            }


            // Filled in the ascending key order of the sorted table, one formatted line per line
            // number.
            Dictionary<int, string> sourceCode = new Dictionary<int, string>();

            foreach (KeyValuePair<Int32, Int32[]> kvp in _lineNumberTable) {

                // Only the first pointer for a line is decoded; subtracting 24576 matches the
                // adjustment made to the header addresses.
                int sourcecodepointer = kvp.Value[0] - 24576;

                // GetProgramLine indexes binary directly, so a pointer below 24576 or past the
                // array end makes it throw instead of returning.
                string tmpLine = GetProgramLine(binary, sourcecodepointer);

                string aline = string.Format("{0} {1}", kvp.Key.ToString(), tmpLine);
                sourceCode.Add(kvp.Key, aline);
            }


            string sourceCodeAsString = string.Empty;


            // Each line gets a CRLF terminator. The final one is stripped below, so the result has
            // no trailing line break. With no lines the result stays empty.
            foreach (KeyValuePair<int, string> kvp in sourceCode) {
               sourceCodeAsString += string.Format("{0}\r\n", kvp.Value);
            }

            if (sourceCodeAsString.EndsWith ("\r\n"))
            {
                sourceCodeAsString = sourceCodeAsString.Substring (0, sourceCodeAsString.Length - 2);
            }

            return sourceCodeAsString;
        }




        /// <summary>
        /// True when the XOR of the two addresses equals the given checksum; for example, start
        /// 0x37D7 and end 0x37C9 XOR to 0x001E.
        /// </summary>
        private static bool AuthenticateBasicHeader(int start, int end, int checksum) {
            int testsum = start ^ end; // startadress xored with endadress
            return (testsum == checksum); // if checksum tweak ok return true
        }




        /// <summary>
        /// Measures the byte count up to the line's terminating 0, copies that slice and hands it
        /// to ReplaceBasicTokens for decoding.
        /// </summary>
        public static string GetProgramLine(byte[] program, int start) {
            int length = 0;
            // The line ends at the first 0 byte outside a token's payload: a line reference (201)
            // carries two bytes and a string (199, 200) a length byte and its text, any of which
            // may be 0, so they are stepped over whole. A line with no terminating 0 runs past the
            // array end and throws.
            while (program[start + length] != 0) {
                // For bytes 156, 199, 2, 72, 73, 0, byte 156 adds 1. Byte 199 adds 1 plus its
                // length 2 plus 1, landing on the 0 at index 5. So length is 5 and the terminator
                // is excluded.
                if (program[start + length] == 201) length += 2;
                else if (program[start + length] == 199 | program[start + length] == 200) length += 1 + program[start + length + 1];
                length += 1;
            } // looking for 00 at the end of line

            // The 0 terminator is not copied; a line that starts with 0 gives an empty slice and
            // an empty result.
            byte[] onlyTheLine = new byte[length];

            Buffer.BlockCopy(program, start, onlyTheLine, 0, length);
            return ReplaceBasicTokens(onlyTheLine);
        }





        // This replaces binary tokens with strings.


        public static string ReplaceBasicTokens(byte[] command) {
            
            // initialize variables
            lastAction = string.Empty;
            // Decodes one line as a state machine over its bytes. lineref collects the two bytes
            // after 201, and quote collects a string after 199 or 200. Bytes up to 127 are literal
            // characters; every other byte is a keyword or operator token. lastAction records what
            // was appended last, and the spacing rules here and in ReplaceSingleToken consult it.
            string newLine = string.Empty;
            bool quote = false;
            bool lineref = false;
            // Holds the lead byte of a string token plus its text, or the two bytes of a line
            // reference; it is emptied whenever a token completes or a new one starts.
            byte[] multiByteBuffer = new byte[] { };
            // Text length of the current string token, read from the byte after the lead; 0 means
            // it has not been read yet.
            Int32 defaultLength = 0;





            foreach (byte asciiValue in command) {

                // if there is a line reference (two-byte-value, goto, gosub)
                if (lineref) {

                    // Both bytes after 201 are taken as they are, so a 0 or a token value among
                    // them is not interpreted.
                    multiByteBuffer = ByteAndStringHelpers.ExtendByteArrayWithByte(multiByteBuffer, asciiValue);

                    if (multiByteBuffer.Length == 2) {
                        // Bytes 0x00 0x64 give "100 "; the trailing space separates the number
                        // from whatever follows.
                        newLine += ReplaceLineNumberReference(multiByteBuffer);
                        newLine += " ";
      
                      
                        lineref = false;
                        lastAction = "LineNumberReference";
                        defaultLength = 0;

                        multiByteBuffer = new byte[] { };
                    }
                }
                else if (quote) {

                    // get the default length for this multichar group
                    if ((multiByteBuffer.Length  == 1) & (defaultLength == 0)) {
                        // The byte right after the lead is the length and is not stored. A length
                        // of 0 falls through and is appended as if it were text, so the buffer
                        // reaches 2 bytes and the empty string is emitted at once.
                        defaultLength = asciiValue;
                        // continue skips the append below, so a nonzero length byte never becomes
                        // text.
                        if (defaultLength != 0) continue;
                    }

                    

                    // got defaultlength, do go on.
                    multiByteBuffer = ByteAndStringHelpers.ExtendByteArrayWithByte(multiByteBuffer, asciiValue);

                    // The buffer holds the lead byte plus the text, so it is complete at length
                    // plus one bytes; for length 2, "HI" completes it on its second character.
                    if (multiByteBuffer.Length > defaultLength) {

                        string aString = ReplaceMultiCharToken(multiByteBuffer);

                      

                        // last character is not a minus, an equal sign, a valid delimiter, etc.
                        // in these cases, anything that comes before is a number or variable
                        // that is positioned directly before a token which are not 

                        if (!newLine.EndsWith("-") & !newLine.EndsWith(" ") & !newLine.EndsWith("(") & !newLine.EndsWith(",") & !newLine.EndsWith("#") & !newLine.EndsWith("*") & !newLine.EndsWith("=") & !newLine.EndsWith("/") & !newLine.EndsWith("+") & !newLine.EndsWith(":") & !newLine.EndsWith("<") & !newLine.EndsWith(">") & !newLine.EndsWith("^") & !newLine.EndsWith(";") & !(newLine.Length == 0) & !aString.StartsWith("\"")) {
                            // Separates the string from a preceding name or number. No space is
                            // added when the text is empty or already ends in a space, operator or
                            // delimiter, or when the string is quoted.
                            newLine += " ";
                        }

                        // space after "operands" such as rec, relative, variable should be set manually here
                        // because these words are not followed by a single token
                        if (!aString.StartsWith("\"") & (newLine.EndsWith("REC") | newLine.EndsWith("BASE") | newLine.EndsWith("VARIABLE") | newLine.EndsWith("RELATIVE") | newLine.EndsWith("FIXED") | newLine.EndsWith("OR") | newLine.EndsWith("AND") | newLine.EndsWith("BEEP")))
                        {
                            // These words are emitted without a trailing space, so an unquoted
                            // string after them would otherwise run into the word.
                            newLine += " ";
                        }

                        // avoid two spaces: when using unquoted strings, the 2nd token is also an unquoted string,
                        // treated with all parser instances as a single token. The 2nd token is terminated by a space,
                        // which isnt a space in the source code, but in the decoder instance.
                        if (aString.StartsWith("\"") & lastAction == "QuotedOrUnQuotedString" & newLine.EndsWith(" ")) { 
                            // Every string ends in a space from ReplaceMultiCharToken, so a quoted
                            // string straight after another string drops that space and follows it
                            // directly.
                            newLine = newLine.Substring(0, newLine.Length -1);
                        
                        }




                        // identify subprograms that belong to TI Extended Basic
                        IdentifyBasicVersionFromSubProgram(newLine, aString);


                        newLine += aString;
                        quote = false;

                        lastAction = "QuotedOrUnQuotedString";
                        defaultLength = 0;
                        multiByteBuffer = new byte[] { };

                    } 
                }
               
                else if (asciiValue <= 127) {

                    // insert space if needed, ascii tokens are always a part of words, except 
                    // parentheses, punctuation, etc
                    if ((asciiValue != 32) & (lastAction == "SingleToken") & !newLine.EndsWith(" ")) {

                        // Keyword tokens such as REC, FIXED or NOT are emitted without a trailing
                        // space, so a following character would run into the word; a space is
                        // inserted unless the character is itself a space.
                        if (newLine.EndsWith ("REC") | newLine.EndsWith ("VARIABLE") | newLine.EndsWith("RELATIVE")| newLine.EndsWith("FIXED")|newLine.EndsWith("AND")|newLine.EndsWith("NOT")|newLine.EndsWith("OR")|newLine.EndsWith("XOR")|newLine.EndsWith("BEEP")) {
                            newLine += " ";
                        }
                    }

                   

                    // REM is emitted without a space. The remark text gets one unless it starts
                    // with ASCII 32, 61, 43 or 64, which are space, "=", "+" and "@".
                    if ((asciiValue != 32) & (asciiValue != 61) & (asciiValue != 43) & (asciiValue != 64) & newLine.EndsWith("REM") & lastAction == "SingleToken") { 
                        newLine += " ";
                    }

                    // lastAction is set after the character is appended, so ReplaceSingleToken
                    // sees "AsciiChar" on the next token byte.
                    newLine += (char)asciiValue;
                    lastAction = "AsciiChar";
                }
               


                else if ((asciiValue == 199 |  asciiValue == 200 | asciiValue == 201 )== false) {

                    newLine = ReplaceSingleToken(asciiValue, newLine);
                    lastAction = "SingleToken";

                } else {

                    // Starting a string or line reference discards anything left in the buffer, so
                    // the new token starts empty.
                    if (asciiValue == 199 | asciiValue == 200 | asciiValue == 201) {
                        defaultLength = 0;
                        multiByteBuffer = new byte[] { };
                    }


                    if (asciiValue == 199 | asciiValue == 200) {
                        multiByteBuffer = ByteAndStringHelpers.ExtendByteArrayWithByte(multiByteBuffer, asciiValue);
                        // The lead byte stays in the buffer because ReplaceMultiCharToken checks
                        // it to tell a quoted string (199) from an unquoted one (200).
                        quote = true;
                    }

                    // The next two bytes go to the lineref branch whatever their values.
                    if (asciiValue == 201)  lineref = true;
                }

            }


            if (newLine.EndsWith (" ")) {
               // Removes the separator left by the last keyword or string; only one space is taken
               // off.
               newLine = newLine.Substring(0, newLine.Length - 1);
            }


            return newLine;
        }





        /// <summary>
        /// Formats the two-byte big-endian word as a decimal line number; bytes 0x03 0xE8 give
        /// "1000".
        /// </summary>
        private static string ReplaceLineNumberReference(byte[] token) {
            return string.Format ("{0}", GetIntegerFromWord(token));
        }




        /// <summary>
        /// Code page 850 maps the text bytes to characters. In a quoted string (lead 199) each
        /// embedded double quote is doubled, so the result reads as a BASIC string literal. Only
        /// the lead byte is a marker; a 0 is never emitted, as it is also the length byte of an
        /// empty string, so a 0 inside the text is dropped. The result always ends in a space.
        /// </summary>
        private static string ReplaceMultiCharToken(byte[] token) {
            Encoding Target = Encoding.GetEncoding (850);
            string output = string.Empty;
            // Lead 199 marks a quoted string; any other lead, such as 200, writes the text as it
            // is, without surrounding quotes.
            bool quoted = token[0] == 199;

            for (int i = 1; i < token.Length; i++) {
                byte b = token[i];

                if (b != 0) {
                    if ((b == 34) & quoted != false) {
                        output += "\"\"";
                    } else {
                        output += Target.GetString(new byte[] { b});
                    }
                }
            }


            // For the buffer 199, 65, 34, 66 the text is A""B and the result is "A""B" followed by
            // a space. With lead 200 and bytes 65, 66 the result is AB followed by a space.
            if (quoted) {
                output = string.Format("\"{0}\" ", output);
            } else {
                output = string.Format("{0} ", output);
            }

            return(output);
        }




        /// <summary>
        /// Appends the text for one token byte to replaced and returns it. Most keywords end in a
        /// space. Many cases first add a space before the word when the text does not already end
        /// in one. Operator and punctuation cases remove a preceding space so they attach to their
        /// operand. Cases for extended-dialect words set tiExtendedBasic.
        /// </summary>
        private static string ReplaceSingleToken(int ascii, string replaced) {

            switch (ascii) {
                case 129:
                    // ELSE gets a leading space except at the start of the line or after ")" or a
                    // space, so "X=1" becomes "X=1 ELSE ".
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "ELSE ";
                    break;
                case 130:
                    tiExtendedBasic = true;
                    // The statement separator gets a space after it, and one before it unless the
                    // text ends in ")", a space or ";".
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith(";")) & (replaced.Length > 0)) replaced += " ";
                    replaced += ":: ";
                    break;
                case 131:
                    tiExtendedBasic = true;
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "!";
                    break;
                case 132:
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "IF ";
                    break;
                case 133:
                    // GO, GOTO and GOSUB get a leading space after anything but a space, including
                    // after ")".
                    if (!replaced.EndsWith(" ") & (replaced.Length > 0)) replaced += " ";
                    replaced += "GO ";
                    break;
                case 134:
                    if (!replaced.EndsWith(" ")& (replaced.Length > 0)) replaced += " ";
                    replaced += "GOTO ";
                    break;
                case 135:
                    if (!replaced.EndsWith(" ") & (replaced.Length > 0)) replaced += " ";
                    replaced += "GOSUB ";
                    break;
                case 136:
                    replaced += "RETURN ";
                    break;
                case 137:
                    replaced += "DEF ";
                    break;
                case 138:
                    replaced += "DIM ";
                    break;
                case 139:
                    replaced += "END ";
                    break;
                case 140:
                    replaced += "FOR ";
                    break;
                case 141:
                    replaced += "LET ";
                    break;
                case 142:
                    replaced += "BREAK ";
                    break;
                case 143:
                    replaced += "UNBREAK ";
                    break;
                case 144:
                    replaced += "TRACE ";
                    break;
                case 145:
                    replaced += "UNTRACE ";
                    break;
                case 146:
                    replaced += "INPUT ";
                    break;
                case 147:
                    replaced += "DATA ";
                    break;
                case 148:
                    replaced += "RESTORE ";
                    break;
                case 149:
                    replaced += "RANDOMIZE ";
                    break;
                case 150:
                    replaced += "NEXT ";
                    break;
                case 151:
                    replaced += "READ ";
                    break;
                case 152:
                    replaced += "STOP ";
                    break;
                case 153:
                    replaced += "DELETE ";
                    break;
                case 154:
                    // No space is added here; ReplaceBasicTokens decides whether the remark text
                    // gets one.
                    replaced += "REM";
                    break;
                case 155:
                    replaced += "ON ";
                    break;
                case 156:
                    replaced += "PRINT ";
                    break;
                case 157:
                    replaced += "CALL ";
                    break;
                case 158:
                    replaced += "OPTION ";
                    break;
                case 159:
                    replaced += "OPEN ";
                    break;
                case 160:
                    replaced += "CLOSE ";
                    break;
                case 161:
                    replaced += "SUB ";
                    break;
                case 162:
                    replaced += "DISPLAY ";
                    break;
                case 163:
                    tiExtendedBasic = true;
                    replaced += "IMAGE ";
                    break;
                case 164:
                    tiExtendedBasic = true;
                    replaced += "ACCEPT ";
                    break;
                case 165:
                    tiExtendedBasic = true;
                    replaced += "ERROR ";
                    break;
                case 166:
                    tiExtendedBasic = true;
                    replaced += "WARNING ";
                    break;
                case 167:
                    tiExtendedBasic = true;
                    replaced += "SUBEXIT ";
                    break;
                case 168:
                    tiExtendedBasic = true;
                    replaced +="SUBEND ";
                    break;
                case 169:
                    tiExtendedBasic = true;
                    replaced += "RUN ";
                    break;
                case 170:
                    tiExtendedBasic = true;
                    replaced += "LINPUT ";
                    break;
                case 171:
                    tiExtendedBasic = true;
                    replaced += "LIBRARY";
                    break;
              
                case 174:
                    tiExtendedBasic = true;
                    replaced += "INTEGER";
                    break;
                case 175:
                    tiExtendedBasic = true;
                    replaced += "REAL";
                    break;
                case 176:
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "THEN ";
                    break;
                case 177:
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "TO ";
                    break;
                case 178:
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "STEP ";
                    break;
                case 179: // ",";
                    // The space before a comma is kept after USING, DATA, DISPLAY and INPUT and
                    // dropped elsewhere, so "A " becomes "A,".
                    if (replaced.EndsWith (" ") & !replaced.EndsWith ("USING ") & !replaced.EndsWith("DATA ") & !replaced.EndsWith("DISPLAY ") & !replaced.EndsWith("INPUT ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    
                    replaced += ",";
                    break;
                case 180: // ";"
                    if (replaced.EndsWith(" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += ";";
                    break;
                case 181: // ":"
                    if (replaced.EndsWith(" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    // A colon right after another colon or after PRINT is set off by a space. Two
                    // colon tokens after "PRINT " therefore give "PRINT : :".
                    if (replaced.EndsWith (":") | replaced.EndsWith ("PRINT")) {
                        replaced += " ";
                    }
                    replaced += ":";
                    break;
                case 182: // ")":
                    if (replaced.EndsWith(" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += ")";
                    break;
                case 183: // "(":
                    // After IF the space stays, giving "IF ("; elsewhere "(" attaches to the name
                    // before it, as in "A(".
                    if (replaced.EndsWith(" ") & !replaced.EndsWith ("IF ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += "(";
                    break;
                case 184: // "&":
                    replaced += "&";
                    break;
                
                case 186:
                    tiExtendedBasic = true;
                    // Logical operators get a leading space unless the text ends in ")", a space,
                    // "/", "," or "+", and get no trailing space. ReplaceBasicTokens adds one
                    // before a following character, and after OR and AND before an unquoted
                    // string.
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith ("/") | replaced.EndsWith (",")| replaced.EndsWith("+")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "OR";
                    break;
                case 187:
                    tiExtendedBasic = true;
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith ("/") | replaced.EndsWith (",")| replaced.EndsWith("+")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "AND";
                    break;
                case 188:
                    tiExtendedBasic = true;
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith ("/") | replaced.EndsWith (",")| replaced.EndsWith("+")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "XOR";
                    break;
                case 189:
                    tiExtendedBasic = true;
                    if (!(replaced.EndsWith(")") | replaced.EndsWith(" ") | replaced.EndsWith ("/") | replaced.EndsWith (",")| replaced.EndsWith("+")) & (replaced.Length > 0)) replaced += " ";
                    replaced += "NOT";
                    break;
                case 190: // "=":
                    // lastAction still names the previous step, since ReplaceBasicTokens sets it
                    // only after this method returns. The space is dropped only when that step was
                    // a string, whose own trailing space sits there.
                    if(replaced.EndsWith(" ") & lastAction == "QuotedOrUnQuotedString") replaced = replaced.Substring(0, replaced.Length -1);
                    replaced += "=";
                    break;
                case 191: // "<":
                    if (replaced.EndsWith(" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += "<";
                    break;
                case 192: // ">":
                    if (replaced.EndsWith (" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += ">";
                    break;
                case 193: // "+":
                    if (replaced.EndsWith (" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += "+";
                    break;
                case 194: // "-":
                    // The space is kept after TO and STEP, so a negative limit reads "TO -5"
                    // rather than "TO-5".
                    if (replaced.EndsWith(" ") & !replaced.EndsWith ("TO ") & !replaced.EndsWith ("STEP ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += "-";
                    break;
                case 195: // "*":
                    if (replaced.EndsWith (" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += "*";
                    break;
                case 196: // "/":
                    if (replaced.EndsWith (" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += "/";
                    break;
                case 197: // "^":
                    if (replaced.EndsWith (" ")) {
                        replaced = replaced.Substring (0, replaced.Length - 1);
                    }
                    replaced += "^";
                    break;
                case 202:
                    replaced += "EOF";
                    break;
                case 203:
                    replaced += "ABS";
                    break;
                case 204:
                    replaced += "ATN";
                    break;
                case 205:
                    replaced += "COS";
                    break;
                case 206:
                    replaced += "EXP";
                    break;
                case 207:
                    replaced += "INT";
                    break;
                case 208:
                    replaced += "LOG";
                    break;
                case 209:
                    replaced += "SGN";
                    break;
                case 210:
                    replaced += "SIN";
                    break;
                case 211:
                    replaced += "SQR";
                    break;
                case 212:
                    replaced += "TAN";
                    break;
                case 213:
                    replaced += "LEN";
                    break;
                case 214:
                    replaced += "CHR$";
                    break;
                case 215:
                    replaced += "RND";
                    break;
                case 216:
                    replaced += "SEG$";
                    break;
                case 217:
                    replaced += "POS";
                    break;
                case 218:
                    replaced += "VAL";
                    break;
                case 219:
                    replaced += "STR$";
                    break;
                case 220:
                    replaced += "ASC";
                    break;
                case 221:
                    tiExtendedBasic = true;
                    replaced += "PI";
                    break;
                case 222:
                    replaced += "REC";
                    break;
                case 223:
                    tiExtendedBasic = true;
                    replaced += "MAX";
                    break;
                case 224:
                    tiExtendedBasic = true;
                    replaced += "MIN";
                    break;
                case 225:
                    tiExtendedBasic = true;
                    replaced += "RPT$";
                    break;
                case 226:
                    tiExtendedBasic = true;
                    replaced += "UPRC$";
                    break;
                case 227:
                    tiExtendedBasic = true;
                    replaced += "STATUS";
                    break;
                case 228:
                    tiExtendedBasic = true;
                    replaced +="TIME$";
                    break;
                case 229:
                    tiExtendedBasic = true;
                    replaced +="DAT$";
                    break;
                case 230:
                    tiExtendedBasic = true;
                    replaced +="INTG";
                    break;
                case 231:
                    tiExtendedBasic = true;
                    replaced += "ALPHA";
                    break;
                case 232:
                    tiExtendedBasic = true;
                    replaced += "NUMERIC";
                    break;
                case 233:
                    tiExtendedBasic = true;
                    replaced += "DIGIT";
                    break;
                case 234:
                    tiExtendedBasic = true;
                    replaced += "UALPHA";
                    break;
                case 235:
                    tiExtendedBasic = true;
                    // SIZE, ALL, USING, ERASE and VALIDATE get a separating space only after the
                    // specific words checked, because those keywords are emitted without a
                    // trailing space.
                    if (replaced.EndsWith("ALL") | replaced.EndsWith("BEEP")) {
                        replaced += " ";
                    }
                    replaced += "SIZE";
                    break;
                case 236:
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("ERASE")) {
                        replaced += " ";
                    }
                    replaced += "ALL";
                    break;
                case 237:
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("ALL") | replaced.EndsWith("NOT") | replaced.EndsWith("AND") | replaced.EndsWith("OR") | replaced.EndsWith("XOR")) {
                        replaced += " ";
                    }
                    replaced += "USING ";
                    break;
                case 238:
                    tiExtendedBasic = true;
                    replaced += "BEEP";
                    break;
                case 239:
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("BEEP")) {
                        replaced += " ";
                    }

                    replaced += "ERASE";
                    break;
                case 240:
                    tiExtendedBasic = true;
                    replaced += "AT";
                    break;
                case 241:
                    replaced += "BASE";
                    break;
                case 242:
                    tiExtendedBasic = true;
                    replaced += "TEMPORARY";
                    break;
                case 243:
                    tiExtendedBasic = true;
                    replaced += "VARIABLE";
                    break;
                case 244:
                    tiExtendedBasic = true;
                    replaced += "RELATIVE";
                    break;
                case 245:
                    replaced += "INTERNAL";
                    break;
                case 246:
                    tiExtendedBasic = true;
                    replaced += "SEQUENTIAL";
                    break;
                case 247:
                    replaced += "OUTPUT";
                    break;
                case 248:
                    tiExtendedBasic = true;
                    replaced += "UPDATE";
                    break;
                case 249:
                    tiExtendedBasic = true;
                    replaced += "APPEND";
                    break;
                case 250:
                    replaced += "FIXED";
                    break;
                case 251:
                    tiExtendedBasic = true;
                    replaced += "PERMANENT";
                    break;
                case 252:
                    replaced += "TAB";
                    break;
                case 253:
                    // lastAction still names the previous step here, so "#" is set off by a space
                    // only after a literal character; text ending in "1" becomes "1 #".
                    if(lastAction == "AsciiChar") replaced += " ";
                    replaced += "#";
                    break;
                case 254:
                    tiExtendedBasic = true;
                    if (replaced.EndsWith("BEEP")) {
                        replaced += " ";
                    }
                    replaced += "VALIDATE";
                    break;
            }

            return replaced;
        }



        /// <summary>
        /// Copies tablelength bytes starting at offset 8; Buffer.BlockCopy throws if the array
        /// holds fewer than 8 + tablelength bytes.
        /// </summary>
        public static byte[] GetLineNumberTable(byte[] program, int tablelength) {
            byte[] linenumbertableChunk = new byte[tablelength];
            Buffer.BlockCopy(program, 8, linenumbertableChunk, 0, tablelength);
            return linenumbertableChunk;
        }

        /// <summary>
        /// Reads the word at offsets 21 and 22, so the array must be at least 23 bytes long, as
        /// ParseBasic checks.
        /// </summary>
        public static byte[] GetLineNumberTableStart(byte[] program) {
            return GetWord(program, 21);
        }

        /// <summary>
        /// Word at offsets 19 and 20; ParseBasic treats it as the lower bound of the line number
        /// table.
        /// </summary>
        public static byte[] GetLineNumberTableEnd(byte[] program) {
            return GetWord(program, 19);
        }

        /// <summary>
        /// Word at offsets 6 and 7, returned raw without the 24576 adjustment.
        /// </summary>
        public static byte[] GetEndOfAvailableMemory(byte[] program) {
            return GetWord(program, 6);
        }

        /// <summary>
        /// Copies the bytes at offset and offset + 1 into a new array; Buffer.BlockCopy throws when
        /// offset is negative or offset + 2 exceeds the array length.
        /// </summary>
        public static byte[] GetWord(byte[] binary, int offset) {
            byte[] buffer = new byte[2];
            Buffer.BlockCopy(binary, offset, buffer, 0, 2);
            return buffer;
        }

        /// <summary>
        /// Big-endian: the first byte is the high one, so 0x12 0x34 gives 4660; results range from
        /// 0 to 65535.
        /// </summary>
        public static int GetIntegerFromWord(byte[] input) {
            return input[1] + 256 * input[0];
        }


        /// <summary>
        /// Marks the program as extended dialect when a CALL names a subprogram from the list.
        /// Trim removes the space the string token carries.
        /// </summary>
        public static void IdentifyBasicVersionFromSubProgram (string commandFirstPart, string commandSecondPart) {
            if (commandFirstPart.EndsWith ("CALL ")) {
                // Array.IndexOf compares exactly, so only a name spelled in capitals and without
                // quotes, after Trim, counts as a match.
                if (Array.IndexOf<string> (_tiExtendedBasicSubPrograms, commandSecondPart.Trim()) > -1) {
                    tiExtendedBasic = true;
                }
            }


        }


        #region member variables


      
        /// <summary>
        /// Because these flags are static, they reflect only the most recent decode. ParseBasic
        /// clears both at its start, and the token methods set tiExtendedBasic when they meet
        /// extended-only words.
        /// </summary>
        private static bool tiBasic = false;
        private static bool tiExtendedBasic = false;
        /// <summary>
        /// ReplaceBasicTokens sets this after each step to "SingleToken", "AsciiChar",
        /// "QuotedOrUnQuotedString" or "LineNumberReference". ReplaceSingleToken reads it to see
        /// what the previous step appended.
        /// </summary>
        private static string lastAction = string.Empty;

        /// <summary>
        /// Compared against the trimmed subprogram name that follows CALL; a match marks the
        /// program as extended dialect.
        /// </summary>
        private static string[] _tiExtendedBasicSubPrograms = new string[] {
            "CHARPAT",
            "CHARSET",
            "COINC",
            "DELSPRITE",
            "DISTANCE",
            "ERR",
            "INIT",
            "LINK",
            "LOAD",
            "LOCATE",
            "MAGNIFY",
            "MOTION",
            "PATTERN",
            "PEEK",
            "POSITION",
            "SAY",
            "SPGET",
            "SPRITE",
            "VERSION"
};
        #endregion

    }
}
