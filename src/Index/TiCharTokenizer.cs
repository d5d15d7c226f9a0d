using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Tokenattributes;
using Lucene.Net.Util;

namespace Web99.Index
{
    /// <summary>
    ///     An abstract base class for simple, character-oriented tokenizers.
    ///     Slightly modified Version of Lucene.Net.Analysis.CharTokenizer
    /// </summary>
    public abstract class TiCharTokenizer : Lucene.Net.Analysis.Tokenizer
    {
        private int _bufferIndex;
        private int _dataLen;
        private readonly char[] _ioBuffer;
        private int _offset;

        /// <summary>
        ///     Only collect characters which satisfy this condition. 
        /// </summary>
        protected internal abstract bool IsTokenChar(char c);

        /// <summary>
        ///     Construct a new TiCharTokenizer. 
        /// </summary>
        protected TiCharTokenizer(TextReader input) : base(input)
        {
            // Read buffer size; tokens may cross block boundaries because offsets build up across
            // reads.
            _ioBuffer = new char[4096];
            _offsetAtt = AddAttribute<IOffsetAttribute>();
            _termAtt = AddAttribute<ITermAttribute>();
        }

        /// <summary>
        ///     Construct a new TiCharTokenizer using a given <see cref="AttributeSource" />. 
        /// </summary>
        protected TiCharTokenizer(AttributeSource source, TextReader input) : base(source, input)
        {
            _ioBuffer = new char[4096];
            _offsetAtt = AddAttribute<IOffsetAttribute>();
            _termAtt = AddAttribute<ITermAttribute>();
        }

        /// <summary>
        ///     Construct a new TiCharTokenizer using a given
        ///     <see cref="AttributeSource.AttributeFactory" />.
        /// </summary>
        protected TiCharTokenizer(AttributeFactory factory, TextReader input) : base(factory, input)
        {
            _ioBuffer = new char[4096];
            _offsetAtt = AddAttribute<IOffsetAttribute>();
            _termAtt = AddAttribute<ITermAttribute>();
        }

        public override void End()
        {
            // set final offset
            int finalOffset = CorrectOffset(_offset);
            _offsetAtt.SetOffset(finalOffset, finalOffset);
        }

        /// <summary>
        /// Returns the next run of token characters and clips each token at 255 characters.
        /// </summary>
        public override bool IncrementToken()
        {
            ClearAttributes();
            int length = 0;
            int start = _bufferIndex;
            char[] buffer = _termAtt.TermBuffer();
            while (true)
            {
                if (_bufferIndex >= _dataLen)
                {
                    // _offset counts every character read before the current block, so start
                    // offsets are absolute in the stream.
                    _offset += _dataLen;
                    _dataLen = input.Read(_ioBuffer, 0, _ioBuffer.Length);
                    if (_dataLen <= 0)
                    {
                        // At end of input, a partly built token is still returned before false
                        // comes back.
                        _dataLen = 0; // so next offset += dataLen won't decrement offset
                        if (length > 0)
                        {
                            break;
                        }
                        return false;
                    }
                    _bufferIndex = 0;
                }

                char c = _ioBuffer[_bufferIndex++];

                if (IsTokenChar(c))
                {
                    // if it's a token char
                    if (length == 0)
                    {
                        // start of token
                        start = _offset + _bufferIndex - 1;
                    }
                    else if (length == buffer.Length)
                    {
                        buffer = _termAtt.ResizeTermBuffer(1 + length);
                    }

                    buffer[length++] = Normalize(c); // buffer it, normalized

                    // Once 255 is reached the token is cut off and the next call starts a new
                    // token from the next character.
                    if (length == 255 /* MAX_WORD_LEN */)
                    {
                        // buffer overflow!
                        break;
                    }
                }
                    // Modified to allow for token length 1
                else if (length > 0) // at non-Letter w/ chars
                {
                    break; // return 't'
                }
            }

            _termAtt.SetTermLength(length);
            // set correct offset and primary term properly
            _offsetAtt.SetOffset(CorrectOffset(start), CorrectOffset(start + length));
            return true;
        }

        /// <summary>Called on each token character to normalize it before it is added to the
        /// token.  The default implementation does nothing.  Subclasses may use this
        /// to, e.g., lowercase tokens. 
        /// </summary>
        protected internal virtual char Normalize(char c)
        {
            return c;
        }

        private readonly IOffsetAttribute _offsetAtt;
        private readonly ITermAttribute _termAtt;

        /// <summary>
        /// Offsets and buffer state must be cleared so that a reused tokenizer starts from zero.
        /// </summary>
        public override void Reset(TextReader localinput)
        {
            base.Reset(localinput);
            _bufferIndex = 0;
            _offset = 0;
            _dataLen = 0;
        }
    }
}
