/*
 * Turns a file path into a path relative to a directory by comparing their separator-split
 * segments without regard to case; the two-argument overload passes goUpMainDir as true.
 */
using System;

using System.IO;

namespace Tools.Sys
{
    public class IOService
    {
        public static string EvaluateRelativePath(string mainDirPath, string absoluteFilePath)
        {
            return EvaluateRelativePath(mainDirPath, absoluteFilePath, true);
        }

        #region utils
        public static string EvaluateRelativePath(string mainDirPath, string absoluteFilePath, bool goUpMainDir)
        {
            string firstPath = mainDirPath.Trim(new char[] { Path.DirectorySeparatorChar });
            string[] firstPathParts = firstPath.Split(Path.DirectorySeparatorChar);

            string secondPath = absoluteFilePath.Trim(new char[] { Path.DirectorySeparatorChar });
            string[] secondPathParts = secondPath.Split(Path.DirectorySeparatorChar);

            // Counts leading segments shared by both paths; for "C:\a\b" and "C:\a\c\f.txt" it
            // stops at index 2, giving 2 and later "..\c\f.txt".
            int sameCounter = 0;
            for (int i = 0; i < Math.Min(firstPathParts.Length, secondPathParts.Length); i++)
            {
                if (!firstPathParts[i].ToLower().Equals(secondPathParts[i].ToLower()))
                {
                    break;
                }
                sameCounter++;
            }

            // Paths with no common first segment, such as different drives, come back unchanged.
            if (sameCounter == 0)
            {
                return absoluteFilePath;
            }

            string newPath = string.Empty;
            for (int i = sameCounter; i < firstPathParts.Length; i++)
            {
                if (i > sameCounter)
                {
                    newPath += Path.DirectorySeparatorChar;
                }

                // When climbing out of the main directory is not allowed, any leftover
                // main-directory segment makes the method return the absolute path.
                if (!goUpMainDir)
                    return absoluteFilePath;

                newPath += "..";
            }
            // A file inside the main directory gets a "." prefix, as in ".\c\f.txt".
            if (newPath.Length == 0)
            {
                newPath = ".";
            }

            for (int i = sameCounter; i < secondPathParts.Length; i++)
            {
                newPath += Path.DirectorySeparatorChar;
                newPath += secondPathParts[i];
            }

            return newPath;
        }
        #endregion utils
    }
}
