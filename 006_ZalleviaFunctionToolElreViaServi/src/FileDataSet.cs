/*
 * Exposes a single file as a dataset for the suite's data repository. The identifier is the file
 * name, and the metadata can be replaced. CreateDataStream opens the file and retries while it is
 * locked. A missing file yields null instead of a stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Zallevia.ToolData.Contract;
namespace Zallevia.FunctionTool.ElreViaService
{
    internal class FileDataSet : IDataSet, IDataSetIdentifier
    {
        private readonly string _filePath;
        private IEnumerable<KeyValuePair<string, string>> _metaData;
        private bool _disposedValue;
        private static readonly IEnumerable<KeyValuePair<string, string>> _defaultMetaData = new KeyValuePair<string, string>[0];
        public FileDataSet(string filePath)
        {
            _filePath = filePath;
            // Only the last path segment is kept, so "dir\a.json" gives the identifier "a.json".
            // The setter lets callers rename it afterwards.
            Identifier = Path.GetFileName(_filePath);
        }

        public string Identifier { get; set; }

        public string DataType => string.Empty;
        public Guid TargetGuid => new Guid("{C9655C1B-8870-45EA-9E4D-B2DA706A4BFF}");
        public DataScope DataScope => DataScope.DataRepository;

        public IEnumerable<KeyValuePair<string, string>> Metadata
        {
            // Assigning null restores the shared empty default instead of exposing null.
            get => _metaData ?? _defaultMetaData;
            set => _metaData = value;
        }

        public Stream CreateDataStream()
        {
            // The retry budget comes from DataService for this path, with 2000 passed alongside
            // it.
            var retryCount = DataService.GetRetryCount(_filePath, 2000);
            while (true)
            {
                // The file's existence is checked again on each pass, so a file deleted between
                // retries ends the loop with null.
                if (!File.Exists(_filePath))
                    return null;
                try
                {
                    // The file is opened read-only and shared for reading. The caller owns the
                    // returned stream and must dispose it.
                    return File.Open(_filePath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                catch
                {
                    // Post-decrement allows retryCount + 1 attempts. With 2, the first two
                    // failures sleep and the third failure rethrows the original exception.
                    if (retryCount-- == 0)
                        throw;
                    Thread.Sleep(2000);
                }
            }
        }
        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls idempotent. No resources are held, because
            // streams belong to the callers.
            if (!_disposedValue)
            {
                _disposedValue = true;
            }
        }
        public void Dispose()
        {
            // Ändern Sie diesen Code nicht. Fügen Sie Bereinigungscode in der Methode "Dispose(bool disposing)" oben ein.
            Dispose(disposing: true);
        }
    }
}
