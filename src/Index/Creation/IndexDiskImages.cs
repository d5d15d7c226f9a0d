using System;
using Lucene.Net.Index;
using Lucene.Net.Search;
using System.IO;
using Web99.TI99.FileSystem.Entities;
using Web99.Index.Documents.Add;
using Web99.UI;

namespace Web99.Index.Creation {

	/// <summary>
	/// Create an index of all DiskImages and TIFiles in a Folder that can be traversed.
	/// </summary>
	public static class IndexDiskImages {

		/// <summary>
		/// Adds a Disk Image file to an index.
		/// </summary>
		/// <param name="log">Log Window UI object</param>
		/// <param name="file">A file instance representing the Disk Image on the filesystem.</param>
		/// <param name="writer">The Index Writer object.</param>
		/// <param name="searcher">The Index Searcher object.</param>
		public static void IndexDisk(LogWindow log, FileInfo file, IndexWriter writer, IndexSearcher searcher) {

			try {
				// Add a DiskClone Image, Disk, FileDescriptorRecords, TiFiles and TiFileBinaries to the index
				// if they don't already exist. This avoids the potential for duplicates.

				var diskClone = new DiskClone(file);

				// Bad volumes are skipped completely, with no document added and no log entry.
				if (!diskClone.Disk.BadVolume) {

				// Add a Disk Image and Disk as a seed for this index operation if there are no documents in the index.
				if (writer.NumDocs == 0) {
					// NumDocs counts documents the writer holds uncommitted too, so only the very
					// first disk of an empty index takes this path.
					AddDocument.AddDiskClone(diskClone, writer);
					AddDocument.AddDisk(diskClone.Disk, writer, searcher);
					return;
				}

				// PATH decides whether this image is new; a known path returns early, so its disk
				// is not checked again. The analyzer stores PATH upper-cased.
				var result = searcher.Search(new TermQuery(new Term("PATH", diskClone.DiskPath.ToUpper())), 1);
				if (result.TotalHits < 1) {
					// DiskClone with File and Disk References via a Path and Hash.
					AddDocument.AddDiskClone(diskClone, writer);
				} else { return; }

				// Disk does not change between DiskClone Images. Only one instance of the Disk needs to be Indexed.
				result = searcher.Search(new TermQuery(new Term("DISKHASH", diskClone.Disk.DiskHash)), 1);
				// Disk
				if (result.TotalHits < 1) {
					AddDocument.AddDisk(diskClone.Disk, writer, searcher);
				}
				}
			}
			catch (FileNotFoundException) {
				// Errors are logged and swallowed so that one unreadable file does not stop
				// indexing the folder.
				log.Warn("filenotfoundexception " + file);
			}
			catch (UnauthorizedAccessException) {
				log.Warn("unauthorizedaccessexception " + file);
			}
			catch (IOException) {
				log.Warn("general io exception " + file);
			}
		}
	}
}
