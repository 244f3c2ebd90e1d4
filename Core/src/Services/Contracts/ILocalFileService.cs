/*
 * Contract for the SQLite file name and path and for reading and saving local files.
 */
using System.IO;

namespace QuaveRel.Mobile.Core.Services.Contracts
{
    public interface ILocalFileService
    {
        string SqliteFilename { get; }
        string GetSqlLitePath();
        Stream GetFileStream(string filePath);
        void SaveFile(string filePath, string fileString);
    }
}
