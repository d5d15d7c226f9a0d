using System.IO;
using Lucene.Net.Util;

namespace Web99.Index
{
    /// <summary>
    ///     Tokenization: TI99 4a TiFile
    ///     Treats every character of the Input stream as a token character and converts it to upper case.
    /// </summary>
    public sealed class TiFileTokenizer : TiCharTokenizer
    {
        /// <summary>
        ///     Construct a new TiCharTokenizer. 
        /// </summary>
        public TiFileTokenizer(TextReader @in) : base(@in)
        {
        }

        /// <summary>
        ///     Construct a new TiCharTokenizer using a given <see cref="AttributeSource" />. 
        /// </summary>
        public TiFileTokenizer(AttributeSource source, TextReader @in) : base(source, @in)
        {
        }

        /// <summary>
        ///     Construct a new TiCharTokenizer using a given
        ///     <see cref="AttributeSource.AttributeFactory" />.
        /// </summary>
        public TiFileTokenizer(AttributeFactory factory, TextReader @in)
            : base(factory, @in)
        {
        }

        /// <returns> always true for TI99File Analysis.
        /// </returns>
        protected internal override bool IsTokenChar(char c)
        {
            return true;
        }

        /// <summary>Converts char to upper case
        /// <see cref="char.ToUpper(char)" />.
        /// </summary>
        protected internal override char Normalize(char c)
        {
            // Upper-casing here is why search input is upper-cased before it is parsed.
            return char.ToUpper(c);
        }
    }
}
