using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Util;

namespace Web99.Index.Tokenizer {
	/// <summary>
	/// An abstract base class for simple, character-oriented tokenizers.
	/// </summary>
	public abstract class TiCharTokenizer : Lucene.Net.Analysis.Tokenizer {
		/// <summary>
		/// Characters are read from the reader in blocks of this size; tokens may cross block
		/// boundaries.
		/// </summary>
		private const int IoBufferSize = 4096;
		private int _bufferIndex;
		private int _dataLen;
		private readonly char[] _ioBuffer;
		private int _offset;
		private readonly IOffsetAttribute _offsetAtt;
		private readonly ICharTermAttribute _termAtt;

		protected TiCharTokenizer(TextReader input)
			: base(input) {
			_ioBuffer = new char[IoBufferSize];
			_offsetAtt = AddAttribute<IOffsetAttribute>();
			_termAtt = AddAttribute<ICharTermAttribute>();
		}

		protected TiCharTokenizer(AttributeSource.AttributeFactory factory, TextReader input)
			: base(factory, input) {
			_ioBuffer = new char[IoBufferSize];
			_offsetAtt = AddAttribute<IOffsetAttribute>();
			_termAtt = AddAttribute<ICharTermAttribute>();
		}

		/// <summary>
		/// Sets the final offset of the stream.
		/// </summary>
		public override void End() {
			base.End();
			// The final offset is the total number of characters consumed, as reported after the
			// last token.
			int finalOffset = CorrectOffset(_offset);
			_offsetAtt.SetOffset(finalOffset, finalOffset);
		}

		/// <summary>
		/// Advances to the next token in the stream, returning false at the end of the stream.
		/// </summary>
		public override bool IncrementToken() {
			ClearAttributes();

			int termLength = 0;
			int num = _bufferIndex;
			char[] termBuffer = _termAtt.Buffer;
			while (true) {
				if (_bufferIndex >= _dataLen) {
					// _offset accumulates the length of earlier buffers, so offsets stay absolute
					// across refills.
					_offset += _dataLen;
					_dataLen = m_input.Read(_ioBuffer, 0, _ioBuffer.Length);
					if (_dataLen <= 0) {
						_dataLen = 0;
						// At end of input a partly built token is still returned; the next call
						// then returns false.
						if (termLength > 0) {
							break;
						}
						return false;
					}
					_bufferIndex = 0;
				}

				char ch = _ioBuffer[_bufferIndex++];
				if (IsTokenChar(ch)) {
					if (termLength == 0) {
						// Records the absolute start of the token: the index was already
						// incremented, hence the - 1.
						num = (_offset + _bufferIndex) - 1;
					} else if (termLength == termBuffer.Length) {
						// Grows the term buffer by at least one character when it is full; Lucene
						// may allocate more.
						termBuffer = _termAtt.ResizeBuffer(1 + termLength);
					}

					termBuffer[termLength++] = Normalize(ch);
					// Tokens are capped at 255 characters; the rest of a longer run starts a new
					// token.
					if (termLength == 0xff) {
						break;
					}
				} else if (termLength > 0) {
					break;
				}
			}

			_termAtt.Length = termLength;
			_offsetAtt.SetOffset(CorrectOffset(num), CorrectOffset(num + termLength));
			return true;
		}

		/// <summary>
		/// Called on each token character to normalize it before it is added to the
		/// token. The default implementation does nothing. Subclasses may use this
		/// to, e.g., lowercase tokens.
		/// </summary>
		protected internal virtual char Normalize(char c) {
			return c;
		}

		/// <summary>
		/// Returns true iff a character should be included in a token. This tokenizer
		/// generates as tokens adjacent sequences of characters which satisfy this
		/// predicate. Characters for which this is false are used to define token
		/// boundaries and are not included in tokens.
		/// </summary>
		protected internal abstract bool IsTokenChar(char c);

		/// <summary>
		/// Returns this Tokenizer to its initial state.
		/// </summary>
		public override void Reset() {
			// Buffer state must be cleared along with the reader, or the reused tokenizer would
			// replay stale characters.
			base.Reset();
			_bufferIndex = 0;
			_offset = 0;
			_dataLen = 0;
		}
	}
}
