/*
 * Appends timestamped lines to a daily log file under the program's folder, at LOG\year\month\,
 * named after the executable and the day as yyyyMMdd. Before each write it checks whether the day
 * has changed and, if so, moves to a new file; then it opens the file, appends and closes it. One
 * overload serializes writes through a named mutex, so several processes can share one file.
 */
using System;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace GalriTra.Common
{
    public class Log
    {
        /// <summary>
        /// 记录日志文件的路径
        /// </summary>
        public String LogFile
        {
            get { return _logFile; }
        }

        private String _logPath="";
        private String _logFile="";
        private String _appName="";
        private bool _logFlag=true;
        private DateTime _date = DateTime.Today;


        #region 构造
        /// <summary>
        /// 构造
        /// </summary>
        public Log(bool logFlag=true) {
            FileInfo app = new FileInfo( Application.ExecutablePath );
            // Removes the extension text from the file name, so "Tool.exe" gives "Tool".
            _appName = app.Name.Replace( app.Extension,"");
            _logFlag = logFlag;

            // The month is padded to two digits, so March goes under a folder named 03.
            _logPath = System.Windows.Forms.Application.StartupPath + "\\LOG\\" + _date.Year.ToString() + "\\" + _date.Month.ToString( "00" ) + "\\";
            _logFile = _logPath + _appName + "_" + _date.ToString( "yyyyMMdd" ) + ".log";
        }

        ~Log() {
        }
        #endregion // 构造

        /// <summary>
        /// 如果换日了需要重新更换日志文件
        /// </summary>
        private void ChangeLogFile() {
            // Runs before every write, so a process still running past midnight starts a new file,
            // and at a month change a new folder, on its first write of the new day.
            if ( _date.CompareTo( DateTime.Today ) != 0 ) {
                _date = DateTime.Today;

                _logPath = System.Windows.Forms.Application.StartupPath + "\\LOG\\" + _date.Year.ToString() + "\\" + _date.Month.ToString( "00" ) + "\\";
                _logFile = _logPath + _appName + "_" + _date.ToString( "yyyyMMdd" ) + ".log";
            }
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        /// <param name="msg">日志内容</param>
        public void WriteLog(String msg) {
            // 不记录日志
            if ( !this._logFlag ) {
                return;
            }

            // 换日志文件
            this.ChangeLogFile();
            
            FileInfo file = new FileInfo(_logFile);
            if (!file.Directory.Exists) {
                file.Directory.Create();	// 目录不存在，创建之
            }
            // FileShare.Write lets other writers hold the file open at the same time. The file is
            // opened and closed for each line, so no handle stays open between writes.
            FileStream fs = new FileStream(file.FullName, FileMode.Append, FileAccess.Write, FileShare.Write);
            StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.Default);
            // Each line is the local time with milliseconds, then a space and a tab, then the
            // message.
            sw.WriteLine(DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss:fff") + " \t" + msg);
            sw.Close();
            fs.Close();
        }		

        /// <summary>
        /// 记录日志
        /// </summary>
        public void WriteLog(String format, params object[] args) {
            // String.Format throws on a malformed format string or a missing argument.
            this.WriteLog( String.Format( format, args ) );
        }

        /// <summary>
        /// 记录日志
        /// </summary>
        public void WriteLog( String mutexName, int mutexTimeout, String format, params object[] args ) {
            // 没有互斥名不进行这个操作，直接写日志
            if ( String.IsNullOrEmpty( mutexName ) ) {
                this.WriteLog( format,args );
                return;
            }

            // 安全检查
            if ( mutexTimeout < -1 ) {
                // -1 waits forever and 0 only tests the mutex; any value below -1 becomes 1000 ms.
                mutexTimeout = 1000;
            }

            using ( Mutex lockMutex = new Mutex( false, mutexName ) ) {
                // If the wait times out, the line is dropped without any error.
                if ( lockMutex.WaitOne( mutexTimeout ) ) {
                    // 写日志
                    this.WriteLog( format,args );
                    lockMutex.ReleaseMutex();
                }
            }
        }
    }
}
