/*
 * Carries a chosen file's name and its open stream as event arguments.
 */
using System;
using System.IO;

namespace ZenleTia.Mobile.Services
{
    public class FileChosenEventArgs : EventArgs, IFileChosen
    {
        public string Name { get; set; }
        public Stream File { get; set; }
    }
}
