/*
 * Accepts every character as a token character, so no character splits a token, and upper-cases
 * each character that passes through Normalize.
 */
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Util;

namespace Web99.Index.Tokenizer
{
    public sealed class TiFileTokenizer : TiCharTokenizer
    {
        public TiFileTokenizer(TextReader @in)
            : base(@in)
        {
        }

        public TiFileTokenizer(AttributeSource.AttributeFactory factory, TextReader @in)
            : base(factory, @in)
        {
        }

        protected internal override bool IsTokenChar(char c)
        {
            return true;
        }

        protected internal override char Normalize(char c)
        {
            // char.ToUpper(char) follows the current culture's casing rules.
            return char.ToUpper(c);
        }
    }
}
