/*
 * Analyzer that feeds every field to TiFileTokenizer, which upper-cases text and cuts tokens only
 * at 255 characters or at the end of input.
 */
using System.IO;
using Lucene.Net.Analysis;
using Lucene.Net.Util;
using Version = Lucene.Net.Util.Version;

namespace Web99.Index
{
    /// <summary>
    ///    This Analyzer tokenizes everything with the TiFileTokenizer
    /// </summary>
    public class TiFileAnalyzer : Lucene.Net.Analysis.Analyzer
    {
    /// <summary>
    /// One tokenizer is kept in PreviousTokenStream and reset onto each new reader rather than
    /// rebuilt.
    /// </summary>
    public override TokenStream ReusableTokenStream(string fieldName, TextReader reader)
    {
      var tokenizer = (Lucene.Net.Analysis.Tokenizer)PreviousTokenStream;
      if (tokenizer == null)
      {
        tokenizer = new TiFileTokenizer(reader);
        PreviousTokenStream = tokenizer;
      }
      else
        tokenizer.Reset(reader);
      return tokenizer;
    }

    public override TokenStream TokenStream(string fieldName, TextReader reader)
    {
      return new TiFileTokenizer(reader);
    }
  }
}
