/*
 * Appends timestamped log lines to one file per day, in a folder under the user profile, and
 * filters them by a static level threshold. Info, Warn and Error each compare LEVEL against their
 * own bound and pass a severity tag to WriteLog. WriteLog builds the path, creates the folder and
 * file if needed and appends one line.
 */
using System;
using System.IO;
using System.Windows;

namespace TorbeLio
{
    /*
     * @// 保存log日志到文件类
    */
    class ToolSaveLog
    {

        private const bool ISDEBUG = true; // 是否打印DEBUG信息
        /// <summary>
        /// Threshold checked by each public method: with 2, Info is skipped (2 &lt; 2 fails) while
        /// Warn and Error write; 1 would enable Info, and 4 would silence all three.
        /// </summary>
        static int LEVEL = 2;
        public static void Info(string className, string info)
        {
            if (LEVEL < 2)
            {
                WriteLog("INFO", className, info);
            }
        }
        public static void Warn(string className, string info)
        {
            if (LEVEL < 3)
            {
                WriteLog("WARN", className, info);
            }
        }
        public static void Error(string className, string info)
        {
            if (LEVEL < 4)
            {
                WriteLog("ERROE", className, info);
            }
        }
        /// <summary>
        /// 将日志信息写入日志文件
        /// </summary>
        /// <param name="infoLevel">信息级别WARN,ERROR,INFO</param>
        /// <param name="className">类名</param>
        /// <param name="info">写入日志的内容</param>
        private static void WriteLog(string infoLevel, string className, string info)
        {
            string createPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile) + "\\" + "DRADETIA";
            // Any failure creating the folder or writing the file is swallowed, so logging never
            // throws to the caller and that line is simply lost.
            try
            {
                if (!Directory.Exists(createPath))
                {
                    Directory.CreateDirectory(createPath);
                }
                string fileName = createPath + "\\" + "log_" + DateTime.Now.ToString("yyyyMMdd") + ".log";
                if (!File.Exists(fileName))
                {
                    File.Create(fileName).Close();
                }
                string log = string.Format("[ {0} ] {1}  {2}  {3}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), infoLevel, className, info);
                using (StreamWriter sw = File.AppendText(fileName))
                {
                    sw.WriteLine(log);
                    sw.Flush();
                    sw.Close();
                }
            }
            catch (Exception)
            {
            }

        }
    }
}
