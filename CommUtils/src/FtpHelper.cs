/*
 * Runs single FtpWebRequest commands against a server, building each request URI as the caller's
 * address, a "/" and a file or directory name. Every method takes its address, user and password
 * anew, so the class keeps no connection between calls. Its only state is the optional Action
 * properties, which callers set beforehand to hear when an operation starts, moves forward and
 * ends. Upload and download copy data in chunks of a size the caller passes and report (total
 * bytes, bytes done) after each chunk. The other methods send one command and close the response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;

namespace CommUtils
{
    /// <summary>
    /// FTP服务器工具
    /// *例如本地路径D:\111\222.doc,ftp服务器路径/306文件夹
    ///ftp://xxxxx/306/222.doc
    ///*关键点：获取ftp服务器文件名，将文件名替换修改到ftp服务器路径里。
    ///*约定所有delegate来自UI线程
    /// 手动设置属性事件
    /// </summary>
    public class FtpHelper
    {
        #region 委托事件
        /// <summary>
        /// 开始上传托管
        /// </summary>
        public Action StartUpload { get; set; }
        /// <summary>
        /// 上传状态托管
        /// </summary>
        public Action<long, long> UpLoadState { get; set; }
        /// <summary>
        /// 上传完成托管
        /// </summary>
        public Action FinishUpload { get; set; }
        /// <summary>
        /// 开始下载托管
        /// </summary>
        public Action StartDownLoad { get; set; }
        /// <summary>
        /// 下载状态托管
        /// </summary>
        public Action<long, long> DownLoadState { get; set; }
        /// <summary>
        /// 下载完成托管
        /// </summary>
        public Action FinishDownLoad { get; set; }
        /// <summary>
        /// 开始删除托管
        /// </summary>
        public Action StartDelete { get; set; }
        /// <summary>
        /// 完成删除托管
        /// </summary>
        public Action FinishDelete { get; set; }
        /// <summary>
        ///开始获取文件目录列表托管
        /// </summary>
        public Action StartGetFileDirctoryList { get; set; }
        /// <summary>
        /// 完成获取文件目录列表托管
        /// </summary>
        public Action FinishGetFileDirctoryList { get; set; }
        #endregion

        #region  上传

        /// <summary>
        /// 上传文件到FTP文件夹里
        /// </summary>
        /// <param name="address"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="buffLength"></param>
        /// <param name="localfilepath"></param>
        public void UploadFile(string address, string user, string pwd, int buffLength, string localfilepath)
        {
            var fullName = localfilepath;
            var fileOne = new FileInfo(fullName);
            var fileName = fileOne.Name;//获取文件名称
            //eg:ftp://127.0.0.1/306/333.rar
            var ftpFullName = address + "/" + fileName;
            FtpWebRequest ftpRequest = (FtpWebRequest)WebRequest.Create(new Uri(ftpFullName));
            ftpRequest.UseBinary = true;

            ftpRequest.Credentials = new NetworkCredential(user, pwd);
            // With KeepAlive off, the control connection closes after this single request.
            ftpRequest.KeepAlive = false;
            ftpRequest.Method = "STOR";

            // The full local size is declared up front, and the same value is passed as the total
            // to every UpLoadState call.
            ftpRequest.ContentLength = fileOne.Length;
            var fileLength = fileOne.Length;
            // buffLength sets the chunk size. With a value of zero, the first Read returns 0 and
            // no bytes are sent.
            byte[] buff = new byte[buffLength];
            // StartUpload fires before the file is opened and before the server is contacted, so
            // it also fires for uploads that fail right away.
            StartUpload?.Invoke();
            int contentLen;
            FileStream fs = fileOne.OpenRead();
            Stream strm = null;
            try
            {
                // Opening the request stream connects, logs in and sends STOR, so connection and
                // login errors are thrown here.
                strm = ftpRequest.GetRequestStream();
                contentLen = fs.Read(buff, 0, buffLength);
                long totalBytes = 0;
                //上传
                while (contentLen != 0)
                {
                    // Example: a 10,000-byte file with buffLength 4096 reads 4096, 4096 and 1808
                    // bytes, so UpLoadState receives (10000, 4096), (10000, 8192) and (10000,
                    // 10000).
                    totalBytes = totalBytes + contentLen;
                    strm.Write(buff, 0, contentLen);
                    contentLen = fs.Read(buff, 0, buffLength);
                    // Progress is reported after the next chunk has already been read. The final
                    // call therefore comes after a read of 0, with done equal to the total.
                    UpLoadState?.Invoke(fileLength, totalBytes);
                }
                //关闭流
                strm.Close();
                fs.Close();
                // FinishUpload fires only when every byte has been written and both streams are
                // closed.
                FinishUpload?.Invoke();
            }
            catch (Exception ex)
            {

                // The same exception object is passed on, and FinishUpload is not called on
                // failure.
                throw ex;
            }
            finally
            {
                //失败时也关闭流
                strm?.Close();
                fs.Close();
            }
        }
        #endregion


        #region 下载
        /// <summary>
        /// 下载服务器文件
        /// </summary>
        /// <param name="address"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="buffLength"></param>
        /// <param name="savefilepath"></param>
        /// <param name="fileName"></param>
        public void Download(string address, string user, string pwd, int buffLength, string savefilepath, string fileName)
        {
            // Any existing file at the save path is removed before the server is contacted, so it
            // is gone even when the download then fails.
            if (File.Exists(savefilepath))
            {
                File.Delete(savefilepath);
            }
            FileStream outputStream = null;
            FtpWebResponse res = null;
            Stream downloadStream = null;
            try
            {
                // StartDownLoad fires before the local file is created or the server is contacted.
                StartDownLoad?.Invoke();
                // FileMode.Create makes a new, empty file at the save path.
                outputStream = new FileStream(savefilepath, FileMode.Create);
                FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(address + "/" + fileName));
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                reqFTP.Method = "RETR";
                reqFTP.UseBinary = true;
                // GetResponse sends RETR. A failing server reply surfaces here as a WebException,
                // which the catch below handles.
                res = (FtpWebResponse)reqFTP.GetResponse();
                downloadStream = res.GetResponseStream();
                // Whatever the response reports as its length is passed unchanged as the total to
                // each DownLoadState call.
                long FileLength = res.ContentLength;
                int bufferSize = buffLength;
                int readCount;
                long CurrentLength = 0;
                byte[] buffer = new byte[bufferSize];
                readCount = downloadStream.Read(buffer, 0, bufferSize);
                // The loop has the same shape as the upload loop. A 10,000-byte file read with a
                // 4096-byte buffer reports 4096, 8192 and then 10000 bytes done.
                while (readCount > 0)
                {
                    CurrentLength = CurrentLength + readCount;
                    outputStream.Write(buffer, 0, readCount);
                    readCount = downloadStream.Read(buffer, 0, bufferSize);
                    DownLoadState?.Invoke(FileLength, CurrentLength);
                }
                downloadStream.Close();
                outputStream.Close();
                res.Close();
                // FinishDownLoad is reached only after all three streams are closed, and it is not
                // called on failure.
                FinishDownLoad?.Invoke();
            }
            catch (Exception ex)
            {
                // The streams and the response are closed, and the partial local file removed. A new Exception carrying only the
                // message is thrown, so the original exception type and stack trace do not reach the caller.
                downloadStream?.Close();
                res?.Close();
                outputStream?.Close();
                File.Delete(savefilepath);
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 更改文件
        /// <summary>
        /// 改变服务器上的文件名
        /// </summary>
        /// <param name="currentFilename">改变前的文件</param>
        /// <param name="newFilename">改变后的文件</param>
        public void ReName(string address, string user, string pwd, string currentFilename, string newFilename)
        {
            try
            {

                // currentFilename is appended to the address. RenameTo is sent as given, so the
                // server decides how a path inside newFilename is resolved.
                FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(address + "/" + currentFilename));
                reqFTP.Method = WebRequestMethods.Ftp.Rename;
                reqFTP.RenameTo = newFilename;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                // The rename happens during GetResponse. The response stream has no content of use
                // and is closed right away.
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                ftpStream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 移动文件
        /// <summary>
        /// 将FTP上文件移动到另一个目录下
        /// </summary>
        /// <param name="currentFilename">当前文件路径</param>
        /// <param name="newDirectory">目标文件路径.例如：306/604.txt</param>
        public void MovieFile(string address, string user, string pwd, string currentFilename, string newDirectory)
        {
            // A move is a rename whose target carries a directory, e.g. "306/604.txt", so it
            // behaves exactly as ReName with the same arguments.
            ReName(address, user, pwd, currentFilename, newDirectory);
        }
        #endregion

        #region 获取文件大小
        /// <summary>
        /// 获取文件大小
        /// </summary>
        /// <param name="address"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="ftpfileName">FTP文件路径</param>
        /// <returns></returns>
        public long GetFileSize(string address, string user, string pwd, string ftpfileName)
        {

            long fileSize = 0;
            try
            {
                // Sends the SIZE command for address/ftpfileName. The size the server reports
                // comes back in the response's ContentLength.
                FtpWebRequest reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(address + "/" + ftpfileName));
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                reqFTP.UseBinary = true;
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                fileSize = response.ContentLength;
                ftpStream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                // Failures are re-thrown as a plain Exception, so the default of 0 above is never
                // returned for a failed call.
                throw new Exception(ex.Message);
            }
            return fileSize;
        }
        #endregion

        #region 删除文件
        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="address"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="fileName">ftp上文件名.例如：311/311.rar</param>
        public void Delete(string address, string user, string pwd, string fileName)
        {
            FtpWebResponse response = null;
            try
            {
                // StartDelete fires before the request is built. FinishDelete fires only after a
                // successful delete.
                StartDelete?.Invoke();
                string uri = address + "/" + fileName;
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                ftpWebRequest.Credentials = new NetworkCredential(user, pwd);
                ftpWebRequest.Method = WebRequestMethods.Ftp.DeleteFile;
                ftpWebRequest.KeepAlive = false;
                string result = string.Empty;
                response = (FtpWebResponse)ftpWebRequest.GetResponse();
                Stream datastream = response.GetResponseStream();
                StreamReader sr = new StreamReader(datastream);
                // The reply body is read to the end and then dropped. Only the absence of an
                // exception shows that the delete succeeded.
                result = sr.ReadToEnd();
                sr.Close();
                datastream.Close();
                response.Close();
                FinishDelete?.Invoke();
            }
            catch (Exception ex)
            {

                // The same exception object is passed on. FinishDelete is not called on failure.
                throw ex;
            }
            finally
            {
                response?.Close();
            }

        }
        #endregion


        #region  获取文件目录列表
        /// <summary>
        /// 获取文件目录列表
        /// </summary>
        /// <param name="address"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="ListType">类型1文件2目录全部3</param>
        /// <param name="Detail">true详细列表，false只显示文件（文件夹）名</param>
        /// <param name="Keyword">搜索的关键字如：*.txt</param>
        /// <returns></returns>
        public List<string> GetFileDirctoryList(string address, string user, string pwd, int ListType, bool Detail, string Keyword)
        {
            var listStr = new List<string>();
            WebResponse response = null;
            StreamReader reader = null;
            try
            {
                // StartGetFileDirctoryList fires here, and FinishGetFileDirctoryList fires in the
                // finally block, so both fire for every call, including failed ones.
                StartGetFileDirctoryList?.Invoke();
                FtpWebRequest reqFTP;//FTP请求
                // The address is used as is, with no name appended, so it must point at the
                // directory to list.
                reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(address));
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                // When Detail is true, LIST returns one server-formatted line per entry, and the
                // keyword test below then runs on that whole line. When it is false, NLST
                // returns bare names.
                if (Detail)
                    reqFTP.Method = WebRequestMethods.Ftp.ListDirectoryDetails;//详细显示
                else
                    reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;//显示文件名称（以回车换行）。显示子目录需递归
                // No UseBinary or KeepAlive setting is made here, so both keep their FtpWebRequest
                // defaults.
                response = reqFTP.GetResponse();
                reader = new StreamReader(response.GetResponseStream());
                string line = reader.ReadLine();
                while (line != null)

                {
                    // A detail line is a directory when it starts with "d" (Unix) or holds <DIR>
                    // (Windows). A bare name counts as a file when it contains a dot and as a
                    // directory when it does not: "222.doc" is a file and "306" is a directory.
                    // ListType 3 keeps every line, and any other value returns an empty list.
                    // Keyword must not be null for types 1 and 2, because Trim is called on it.
                    bool isFile = Detail ? !(line.StartsWith("d") || line.Contains("<DIR>")) : line.Contains(".");
                    if (ListType == 1)//文件
                    {
                        //xxx.rar
                        if (isFile)
                        {
                            //关键字不做处理
                            if (Keyword.Trim() == "*.*" || Keyword.Trim() == "")
                            {
                                // For files, the exact keywords "*.*" and blank keep every line.
                                listStr.Add(line);
                            }
                            else if (line.IndexOf(Keyword.Trim()) > -1)
                            {
                                // Any other keyword is matched as a plain, case-sensitive
                                // substring, not as a wildcard. "*.txt" keeps only a line that
                                // contains that literal text, while "txt" keeps "a.txt".
                                listStr.Add(line);
                            }
                        }
                    }
                    else if (ListType == 2)//目录
                    {
                        //306
                        if (!isFile)
                        {
                            //关键字为*或空不做处理
                            if (Keyword.Trim() == "*" || Keyword.Trim() == "")
                            {
                                // For directories, the keyword that keeps every line is "*" rather
                                // than "*.*".
                                listStr.Add(line);
                            }
                            else if (line.IndexOf(Keyword.Trim()) > -1)
                            {
                                // Other keywords again match as a plain substring, so "30" keeps
                                // both "306" and "3030".
                                listStr.Add(line);
                            }
                        }
                    }
                    else if (ListType == 3)//全部
                    {
                        // ListType 3 keeps every line without testing either the dot or Keyword.
                        listStr.Add(line);
                    }
                    line = reader.ReadLine();
                }
                reader.Close();
                response.Close();
                return listStr;
            }
            catch (Exception ex)
            {
                // The error is re-thrown as a plain Exception with only the message. The finally
                // block still fires the finish callback.
                throw new Exception(ex.Message);

            }
            finally
            {
                reader?.Close();
                response?.Close();
                FinishGetFileDirctoryList?.Invoke();
            }
        }
        #endregion


        #region 创建文件目录
        /// <summary>
        /// 创建文件目录
        /// </summary>
        public void MakeDir(string address, string user, string pwd, string dirName)
        {
            try
            {
                FtpWebRequest reqFTP;
                // Sends MKD for address/dirName. Only the last path segment is created, and this
                // method makes no parent directories.
                reqFTP = (FtpWebRequest)FtpWebRequest.Create(new Uri(address + "/" + dirName));
                reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                ftpStream.Close();
                response.Close();

            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// 删除目录
        /// </summary>
        /// <param name="address"></param>
        /// <param name="user"></param>
        /// <param name="pwd"></param>
        /// <param name="urlpath"></param>
        public void RemoveDirectory(string address, string user, string pwd, string urlpath)
        {
            FtpWebResponse response = null;
            try
            {
                // Sends RMD for address/urlpath. As with Delete, the reply body is read and
                // dropped, and success is shown only by the absence of an exception.
                string uri = address + "/" + urlpath;
                FtpWebRequest ftpWebRequest = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                ftpWebRequest.Credentials = new NetworkCredential(user, pwd);
                ftpWebRequest.KeepAlive = false;
                ftpWebRequest.Method = WebRequestMethods.Ftp.RemoveDirectory;
                string result = string.Empty;
                response = (FtpWebResponse)ftpWebRequest.GetResponse();
                Stream datastream = response.GetResponseStream();
                StreamReader sr = new StreamReader(datastream);
                result = sr.ReadToEnd();
                sr.Close();
                datastream.Close();
                response.Close();
            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                response?.Close();
            }
        }
        #endregion

    }

}
