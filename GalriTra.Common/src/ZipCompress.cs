/*
 * Wraps the Ionic zip library to extract an archive, or to pack a list of files or a folder's
 * top-level files into one. The library's progress and error callbacks are turned into this
 * class's own events. Each public method opens its own ZipFile, attaches the private handlers,
 * runs, and disposes it, so subscribers must attach to the events before the call. Before writing
 * anything, extraction checks that every entry path resolves inside the destination and throws if
 * one does not. Byte progress is a per-entry percentage, and entry progress is a current/total
 * count pair.
 */
using System;
using System.Text;
using System.IO;

namespace GalriTra.Common
{
    /// <summary>
    /// 压缩
    /// </summary>
    public class ZipCompress
    {
        /// <summary>
        /// 错误委托
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="message"></param>
        public delegate void ZipErrorEvent(string fileName, string message);

        /// <summary>
        /// 委托,zip进度信息处理
        /// </summary>
        /// <param name="progress">进度</param>
        public delegate void ZipProgressEvent(long progress);

        /// <summary>
        /// 委托,zip进度信息处理
        /// </summary>
        /// <param name="curValue"></param>
        /// <param name="maxValue"></param>
        public delegate void ZipProgressTotalEvent(int curValue, int maxValue);

        /// <summary>
        /// zip文件退压进度
        /// </summary>
        public event ZipProgressEvent Unzipping;

        /// <summary>
        /// 文件压缩进度
        /// </summary>
        public event ZipProgressEvent Zipping;

        /// <summary>
        /// zip文件退压进度
        /// </summary>
        public event ZipProgressTotalEvent UnzippingTotal;

        /// <summary>
        /// 文件压缩进度
        /// </summary>
        public event ZipProgressTotalEvent ZippingTotal;

        /// <summary>
        /// 压缩错误
        /// </summary>
        public event ZipErrorEvent ZipError;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ZipCompress()
        {
            
        }

        /// <summary>
        /// 退压进度处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZipCompress_ExtractProgress(object sender, Ionic.Zip.ExtractProgressEventArgs e)
        {
            if (e.EventType == Ionic.Zip.ZipProgressEventType.Extracting_EntryBytesWritten)
            {
                if (Unzipping != null)
                {
                    // Adding 1.0 makes the division floating-point and keeps it defined for an
                    // empty entry: 0 of 0 bytes gives 0. At 99 of 99 bytes, 99/100*100 truncates
                    // to 99, so a finished entry reports 99, not 100.
                    Unzipping((Int64)(e.BytesTransferred / (e.TotalBytesToTransfer + 1.0) * 100));
                }
            }
            else if (e.EventType == Ionic.Zip.ZipProgressEventType.Extracting_AfterExtractEntry)
            {
                if (UnzippingTotal != null)
                {
                    // Raised once per finished entry with the library's running extracted count
                    // against the entry total.
                    UnzippingTotal(e.EntriesExtracted, e.EntriesTotal);
                }
            }
        }

        /// <summary>
        /// 压缩进度处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZipCompress_SaveProgress(object sender, Ionic.Zip.SaveProgressEventArgs e)
        {
            // Mirrors the extraction handler: entry counts after each write, and byte percentages
            // while each source file is read.
            if (e.EventType == Ionic.Zip.ZipProgressEventType.Saving_AfterWriteEntry)
            {
                if (ZippingTotal!=null)
                {
                    ZippingTotal(e.EntriesSaved, e.EntriesTotal);
                }
            }
            else if (e.EventType == Ionic.Zip.ZipProgressEventType.Saving_EntryBytesRead)
            {
                if (Zipping != null)
                {
                    Zipping((Int64)(e.BytesTransferred / (e.TotalBytesToTransfer + 1.0) * 100));
                }
            }
        }

        /// <summary>
        ///  压缩出错
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ZipCompress_Error(object sender, Ionic.Zip.ZipErrorEventArgs e)
        {
            if (ZipError != null)
            {
                // Only the file name and exception message reach subscribers; with no subscriber
                // nothing is raised from here.
                ZipError(e.FileName, e.Exception.Message);
            }
        }
        
        /// <summary>
        /// 退压zip文件
        /// </summary>
        /// <param name="zipFile"></param>
        /// <param name="dstDir"></param>
        /// <param name="isOverwrite"></param>
        public void UnzipFile(string zipFile, string dstDir, bool isOverwrite = true)
        {
            Ionic.Zip.ReadOptions options = new Ionic.Zip.ReadOptions();
            options.StatusMessageWriter = new System.IO.StringWriter();
            // Entry names are decoded with Encoding.Default, the same encoding ZipFiles and
            // ZipFolder use to write them.
            options.Encoding = Encoding.Default;
            using (Ionic.Zip.ZipFile zip = Ionic.Zip.ZipFile.Read(zipFile, options))
            {
                // A null or empty destination means the current directory; the path is made
                // absolute so the prefix checks compare like with like.
                string baseFull = Path.GetFullPath(string.IsNullOrEmpty(dstDir) ? "." : dstDir);
                // The trailing separator stops the prefix check from accepting a sibling such as
                // C:\out2 when the base is C:\out.
                if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    baseFull += Path.DirectorySeparatorChar;
                }
                // Every entry is validated before extraction starts, so a rejected archive writes
                // no files.
                foreach (Ionic.Zip.ZipEntry entry in zip.Entries)
                {
                    if (!IsInsideFolder(baseFull, entry.FileName))
                    {
                        throw new InvalidDataException("Zip entry is outside the target directory: " + entry.FileName);
                    }
                }
                // Handlers are attached only after validation, so a rejected archive raises no
                // progress or error events.
                zip.ExtractProgress += new EventHandler<Ionic.Zip.ExtractProgressEventArgs>(ZipCompress_ExtractProgress);
                zip.ZipError += new EventHandler<Ionic.Zip.ZipErrorEventArgs>(ZipCompress_Error);
                // With isOverwrite false, files that already exist are left as they are instead of
                // being replaced.
                Ionic.Zip.ExtractExistingFileAction type = isOverwrite ? Ionic.Zip.ExtractExistingFileAction.OverwriteSilently : Ionic.Zip.ExtractExistingFileAction.DoNotOverwrite;
                zip.ExtractAll(baseFull, type);
            }
        }

        /// <summary>
        /// 判断条目路径是否位于目标目录内
        /// </summary>
        /// <param name="baseFull"></param>
        /// <param name="entryName"></param>
        /// <returns></returns>
        private static bool IsInsideFolder(string baseFull, string entryName)
        {
            // Zip names use '/', so they are converted to the local separator and leading
            // separators are stripped; otherwise Path.Combine would treat a rooted name such as
            // /etc/x as absolute and drop the base.
            string name = entryName.Replace('/', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar);
            // GetFullPath resolves '..' segments: with base C:\out\, the name a\..\..\x becomes
            // C:\x and fails the prefix test.
            string full = Path.GetFullPath(Path.Combine(baseFull, name));
            // The second test accepts a name that resolves to the base folder itself, such as '.',
            // which GetFullPath returns without a trailing separator; both tests ignore case.
            return full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase)
                || string.Equals(full, baseFull.TrimEnd(Path.DirectorySeparatorChar), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 把文件压缩为zip
        /// </summary>
        /// <param name="files"></param>
        /// <param name="zipFile"></param>
        public void ZipFiles(string[] files, string zipFile)
        {
            // Encoding.Default names entries the same way UnzipFile reads them back.
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(Encoding.Default))
            {
                // Skip lets saving continue past a file that cannot be read instead of aborting
                // the whole archive.
                zip.ZipErrorAction = Ionic.Zip.ZipErrorAction.Skip; //异常处理方式
                zip.SaveProgress += new EventHandler<Ionic.Zip.SaveProgressEventArgs>(ZipCompress_SaveProgress);
                zip.ZipError += new EventHandler<Ionic.Zip.ZipErrorEventArgs>(ZipCompress_Error);
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed; //压缩等级
                // With directory paths not preserved and an empty archive folder, every file is
                // stored under its bare name at the archive root.
                zip.AddFiles(files, false, "");
                // Progress and error events fire during Save, which writes the archive to zipFile.
                zip.Save(zipFile);
            }
        }

        /// <summary>
        /// 把文件夹中的文件压缩为zip
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="zipFile"></param>
        public void ZipFolder(string folder, string zipFile)
        {
            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(Encoding.Default))
            {
                zip.ZipErrorAction = Ionic.Zip.ZipErrorAction.Skip; //异常处理方式
                zip.SaveProgress += new EventHandler<Ionic.Zip.SaveProgressEventArgs>(ZipCompress_SaveProgress);
                zip.ZipError += new EventHandler<Ionic.Zip.ZipErrorEventArgs>(ZipCompress_Error);
                zip.CompressionLevel = Ionic.Zlib.CompressionLevel.BestSpeed; //压缩等级
                // GetFiles without a search option lists only the folder's top-level files, so
                // subfolders and their contents are not packed.
                String[] files = System.IO.Directory.GetFiles(folder);
                zip.AddFiles(files, false, "");
                zip.Save(zipFile);
            }
        }
    }
}
