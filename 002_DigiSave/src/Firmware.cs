/*
 * Finds CF2600 firmware files in one folder, sorts them into four lists by extension, and copies a
 * chosen kind to another folder. The constructor runs SearchFile at once, so the lists are filled
 * as soon as the object exists. SearchFile can be called again to rescan, and each call replaces
 * the four lists with new ones. A copy method acts only when its list holds exactly one file, and
 * ExistsMultipleFiles lets a caller detect the case in which the copy methods would do nothing.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading;

namespace DigiSave
{
    public class Firmware
    {
        #region field
        /// <summary>
        /// Name passed to Master.Mutex around each directory scan; every Firmware instance uses the
        /// same name.
        /// </summary>
        private const string SearchMutexName = "E796BF1F-474D-41f3-87E0-62B6BF8F3371";
        /// <summary>
        /// Folder scanned by SearchFile; it is set once in the constructor and not changed
        /// afterwards.
        /// </summary>
        private string folder = string.Empty;
        /// <summary>
        /// Full paths of the matching files of each kind. A list obtained from a property before a
        /// rescan keeps its old contents, because each scan builds new lists.
        /// </summary>
        private List<string> bootFile = new List<string>();
        private List<string> hostFile = new List<string>();
        private List<string> slaveFile = new List<string>();
        private List<string> applicationFile = new List<string>();
        #endregion

        #region constructor
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="folder">ファイルを格納するフォルダを指定</param>
        public Firmware(string folder)
        {
            this.folder = folder;
            SearchFile();
        }
        #endregion

        #region property
        /// <summary>
        /// Bootファームウェア
        /// </summary>
        public List<string> BootFile
        {
            get { return bootFile; }
        }
        /// <summary>
        /// Hostファームウェア
        /// </summary>
        public List<string> HostFile
        {
            get { return hostFile; }
        }
        /// <summary>
        /// Slaveファームウェア
        /// </summary>
        public List<string> SlaveFile
        {
            get { return slaveFile; }
        }
        /// <summary>
        /// アプリケーションファームウェア
        /// </summary>
        public List<string> ApplicationFile
        {
            get { return applicationFile; }
        }
        #endregion

        /// <summary>
        /// ファイル検索
        /// </summary>
        public void SearchFile()
        {
            // New lists rather than Clear, so results from a previous scan are dropped and
            // references handed out earlier are left untouched.
            bootFile = new List<string>();
            hostFile = new List<string>();
            slaveFile = new List<string>();
            applicationFile = new List<string>();

            try
            {
                using (new Master.Mutex(SearchMutexName))
                {
                    // The wildcard only narrows the candidates; the regular expressions below
                    // decide which names count. If the folder is missing or unreadable this
                    // throws, and the empty catch leaves all four lists empty, with nothing
                    // logged.
                    string[] files = Directory.GetFiles(folder, "CF2600*.*");
                    foreach (string file in files)
                    {
                        string filename = Path.GetFileName(file);
                        // A name must be CF2600, exactly four digits, a dot and the extension,
                        // with nothing else. CF26000123.TFB goes to the boot list, while
                        // CF2600123.TFB (three digits) and CF26000123.TFB.bak are ignored. The
                        // match is case-sensitive, so a lowercase extension is skipped too.
                        if (Regex.IsMatch(filename, @"^CF2600[0-9]{4}\.TFB$"))
                        {
                            bootFile.Add(file);
                        }
                        else if (Regex.IsMatch(filename, @"^CF2600[0-9]{4}\.TFK$"))
                        {
                            hostFile.Add(file);
                        }
                        else if (Regex.IsMatch(filename, @"^CF2600[0-9]{4}\.TFS$"))
                        {
                            slaveFile.Add(file);
                        }
                        else if (Regex.IsMatch(filename, @"^CF2600[0-9]{4}\.TFA$"))
                        {
                            applicationFile.Add(file);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 何れかのファームファイルが複数存在する場合はtrueを返す
        /// </summary>
        /// <returns></returns>
        public bool ExistsMultipleFiles()
        {
            // True when any one kind has two or more files, which is exactly when the matching
            // copy method would refuse to copy.
            return bootFile.Count > 1 ||
                hostFile.Count > 1 ||
                slaveFile.Count > 1 ||
                applicationFile.Count > 1;
        }

        /// <summary>
        /// Bootファームファイルを指定フォルダにコピー
        /// </summary>
        /// <param name="folder">コピーフォルダ</param>
        public void CopyBootFile(string folder)
        {
            // Zero boot files and several boot files both mean no copy and no error, and the
            // caller cannot tell which case applied.
            if (bootFile.Count != 1) { return; }
            // Plain concatenation, so folder must end with a separator: D:\Card\ gives
            // D:\Card\CF26000123.TFB, but D:\Card gives D:\CardCF26000123.TFB.
            string newFilePath = folder + Path.GetFileName(bootFile[0]);
            Copy(bootFile[0], newFilePath);
        }

        /// <summary>
        /// Hostファームファイルを指定フォルダにコピー
        /// </summary>
        /// <param name="folder">コピーフォルダ</param>
        public void CopyHostFile(string folder)
        {
            if (hostFile.Count != 1) { return; }
            string newFilePath = folder + Path.GetFileName(hostFile[0]);
            Copy(hostFile[0], newFilePath);
        }

        /// <summary>
        /// Slaveファームファイルを指定フォルダにコピー
        /// </summary>
        /// <param name="folder">コピーフォルダ</param>
        public void CopySlaveFile(string folder)
        {
            if (slaveFile.Count != 1) { return; }
            string newFilePath = folder + Path.GetFileName(slaveFile[0]);
            Copy(slaveFile[0], newFilePath);
        }

        /// <summary>
        /// アプリケーションファームファイルを指定フォルダにコピー
        /// </summary>
        /// <param name="folder">コピーフォルダ</param>
        public void CopyApplicationFile(string folder)
        {
            if (applicationFile.Count != 1) { return; }
            string newFilePath = folder + Path.GetFileName(applicationFile[0]);
            Copy(applicationFile[0], newFilePath);
        }

        /// <summary>
        /// ファームウェア用ファイルを指定フォルダにコピー
        /// ※属性を設定しています
        /// </summary>
        /// <param name="source">コピー元</param>
        /// <param name="destination">コピー先</param>
        private void Copy(string source, string destination)
        {
            if (File.Exists(destination))
            {
                // File.Copy with overwrite fails on a read-only destination, and a file left by an
                // earlier copy carries ReadOnly, so the attributes are reset first.
                File.SetAttributes(destination, FileAttributes.Normal);
            }
            File.Copy(source, destination, true);
            // Exceptions from these file calls are not caught here and reach the caller of the
            // copy method.
            File.SetAttributes(destination, FileAttributes.ReadOnly | FileAttributes.Hidden | FileAttributes.System);
        }
    }
}
