using System.IO;
using Lucene.Net.Analysis;
using Web99.Index.Tokenizer;

namespace Web99.Index.Analyzer {
	public class TiFileAnalyzer : Lucene.Net.Analysis.Analyzer {

		public override TokenStream ReusableTokenStream(string fieldName, TextReader reader) {
			// Reuses one tokenizer per analyzer instance and thread by resetting it onto the new
			// reader.
			var out1 = (Lucene.Net.Analysis.Tokenizer)PreviousTokenStream;
			if (out1 == null) {
				out1 = new TiFileTokenizer(reader);
				PreviousTokenStream = out1;
				return out1;
			}
			out1.Reset(reader);
			return out1;
		}

		public override TokenStream TokenStream(string fieldName, TextReader reader) {
			// The non-reusable path creates a new tokenizer for every field.
			return new TiFileTokenizer(reader);
		}
	}
}
