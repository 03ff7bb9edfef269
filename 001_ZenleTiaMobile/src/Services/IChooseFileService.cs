/*
 * Contract for choosing a file: SelectFile is awaited, ImageSelected holds a FileChosenEventArgs
 * callback, and IFileChosen pairs a name with a stream.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Refit;

namespace ZenleTia.Mobile.Services
{
    public interface IChooseFileService
    {
        Task SelectFile();

        Action<FileChosenEventArgs> ImageSelected { get; set; }
    }

    public interface IFileChosen
    {
        string Name { get; set; }
        Stream File { get; set; }
    }
}
