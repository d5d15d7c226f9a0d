using System.IO;
using Lucene.Net.Analysis;
using Web99.Index.Tokenizer;

namespace Web99.Index.Analyzer {
	public class TiFileAnalyzer : Lucene.Net.Analysis.Analyzer {

		protected override TokenStreamComponents CreateComponents(string fieldName, TextReader reader) {
			// Lucene keeps the components per thread and resets the tokenizer onto each new
			// reader.
			return new TokenStreamComponents(new TiFileTokenizer(reader));
		}
	}
}
