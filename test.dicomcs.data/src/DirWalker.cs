using System;
using System.IO;

namespace test.dicomcs.data
{
    /// <summary>
    /// Walks a folder and its subfolders and hands each file with the given extension, in any case,
    /// to the handler with its full path and the running count from 1.
    /// </summary>
    public class DirWalker
    {
        public delegate void FileHandler(string fileFullPath, int fileCount);

        private readonly string m_extension;
        private readonly string m_directory;
        private readonly FileHandler m_handler;
        private int m_fileCount = 0;

        public DirWalker(string extension, string directory, FileHandler handler)
        {
            m_extension = "." + extension;
            m_directory = directory;
            m_handler = handler;
        }

        public void ProcessDirectory()
        {
            ProcessDirectory(m_directory);
        }

        private void ProcessDirectory(string directory)
        {
            foreach (string file in Directory.GetFiles(directory))
            {
                if (Path.GetExtension(file).Equals(m_extension, StringComparison.OrdinalIgnoreCase))
                    m_handler(Path.GetFullPath(file), ++m_fileCount);
            }
            foreach (string subdirectory in Directory.GetDirectories(directory))
                ProcessDirectory(subdirectory);
        }
    }
}
