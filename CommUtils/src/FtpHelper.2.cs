/*
 * Runs single FtpWebRequest commands against an FTP server, building each request URI from the
 * caller's address, a "/" and a file or directory name. Every method takes the address, user and
 * password anew, so no connection is kept between calls. The only state is the optional Action
 * properties, which callers set to hear when an operation starts, progresses and ends. Upload and
 * download copy data in chunks of a caller-given size and report (total bytes, bytes done) after
 * each chunk. The other methods send one command and close the response.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;

namespace CommUtils
{
    public class FtpHelper
    {
        /// <summary>
        /// 开始上传动作
        /// </summary>
        public Action StartUpload { get; set; }

        /// <summary>
        /// 传输动作
        /// </summary>
        public Action<long, long> UpLoadState { get; set; }

        /// <summary>
        /// 结束上传动作
        /// </summary>
        public Action FinishUpload { get; set; }

        /// <summary>
        /// 开始下载动作
        /// </summary>
        public Action StartDownLoad { get; set; }

        /// <summary>
        /// 传输动作
        /// </summary>
        public Action<long, long> DownLoadState { get; set; }

        /// <summary>
        /// 结束下载动作
        /// </summary>
        public Action FinishDownLoad { get; set; }

        /// <summary>
        /// 开始删除动作
        /// </summary>
        public Action StartDelete { get; set; }

        /// <summary>
        /// 结束删除动作
        /// </summary>
        public Action FinishDelete { get; set; }

        /// <summary>
        /// 开始获取FTP文件目录列表
        /// </summary>
        public Action StartGetFileDirctoryList { get; set; }

        /// <summary>
        /// 结束获取FTP文件目录列表
        /// </summary>
        public Action FinishGetFileDirctoryList { get; set; }

        #region FTP文件上传功能方法
        /// <summary>
        /// FTP文件上传功能
        /// </summary>
        /// <param name="address">FTP服务地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="buffLength">缓冲长度</param>
        /// <param name="localfilepath">本地文件路径</param>
        public void UploadFile(string address, string user, string pwd, int buffLength, string localfilepath)
        {
            // The server path is the address plus the local file's bare name, so a local file
            // named 222.doc sent to an address ending in /306 lands at .../306/222.doc.
            string fileName = localfilepath;//这是文件存储路径
            FileInfo fileInfo = new FileInfo(fileName);
            string sRewName = fileInfo.Name;
            string sFtppath = address + "/" + sRewName;//文件上传目录
            FtpWebRequest fwReq = (FtpWebRequest)WebRequest.Create(new Uri(sFtppath));
            fwReq.UseBinary = true; //告诉FTP文件传输的类型为二进制
            fwReq.Credentials = new NetworkCredential(user, pwd); //设置FTP登录身份
            fwReq.KeepAlive = false; //请求完成后关闭控制连接
            fwReq.Method = WebRequestMethods.Ftp.UploadFile; //上传指令
            fwReq.ContentLength = fileInfo.Length; //告诉FTPWEB服务器，要上传内容的大小
            // The local size is passed as the total to every UpLoadState call.
            long alreadytransfer = fileInfo.Length;
            // buffLength sets the chunk size. With zero, the first Read returns 0 and nothing is
            // sent.
            byte[] readCache = new byte[buffLength]; //缓存，将文件读入到内存
            // StartUpload fires before the file is opened or the server is contacted, so it also
            // fires for uploads that fail right away.
            StartUpload?.Invoke();
            int readFile = 0;
            using (FileStream fs = fileInfo.OpenRead()) //将要开始上传的文件，转换成文件流
            {
                Stream uploadstream = null;
                try 
                {
                    // Opening the request stream connects, logs in and sends the upload command,
                    // so connection and login errors surface here.
                    uploadstream = (Stream)fwReq.GetRequestStream(); //得到FTP上传数据流
                    readFile = fs.Read(readCache, 0, buffLength); //从第一个数据开始读取
                    long count = 0;
                    while (readFile != 0) //只要读取到末尾
                    {
                        // A 10,000-byte file with buffLength 4096 reads 4096, 4096 and 1808 bytes,
                        // so UpLoadState receives (10000, 4096), (10000, 8192) and (10000, 10000).
                        count += readFile;
                        uploadstream.Write(readCache, 0, readFile); //将上传的内容写入流
                        readFile = fs.Read(readCache, 0, buffLength); //继续读取数据
                        // Progress is reported after the next chunk has been read, so the last
                        // call follows the read of 0, with done equal to the total.
                        UpLoadState?.Invoke(alreadytransfer, count);
                        
                    }
                    uploadstream.Close();
                    fs.Close();
                    // FinishUpload fires only after every byte is written and both streams are
                    // closed. It is not called on failure.
                    FinishUpload?.Invoke();
                }
                catch (Exception ex) 
                {
                    // The same exception object is passed on, and the using block still closes the
                    // file stream.
                    throw ex;
                }
                finally
                {
                    uploadstream?.Close();//失败时也关闭上传流
                }
            }            
        }
        #endregion

        #region FTP文件下载功能方法
        /// <summary>
        /// FTP文件下载
        /// </summary>
        /// <param name="address">FTP服务地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="buffLength">缓冲长度</param>
        /// <param name="savefilepath">下载文件保存路径</param>
        /// <param name="fileName">文件名</param>
        public void Download(string address, string user, string pwd, int buffLength, string savefilepath, string fileName)
        {
            // The old file is removed before the server is contacted, so it is gone even when the
            // download then fails.
            if (File.Exists(savefilepath))//如果本地路径下存在该文件则先删除该文件
            {
                File.Delete(savefilepath);
            }

            FileStream outputStream = null;
            FtpWebResponse response = null;
            Stream ftpStream = null;
            try
            {
                // StartDownLoad fires before the local file is created or the server is contacted.
                StartDownLoad?.Invoke();
                // FileMode.Create makes a new, empty file at the save path.
                outputStream = new FileStream(savefilepath, FileMode.Create);

                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(address + "/" + fileName));
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
                reqFTP.UseBinary = true;

                // GetResponse sends the download command. A failing server reply surfaces here as
                // a WebException, which the catch below handles.
                response = (FtpWebResponse)reqFTP.GetResponse();
                ftpStream = response.GetResponseStream();
                // Whatever length the response reports is passed unchanged as the total to each
                // DownLoadState call.
                long contentLength = response.ContentLength;
                int bufferSize = buffLength;
                int readCount;
                long count = 0;
                byte[] buffer = new byte[bufferSize];

                readCount = ftpStream.Read(buffer, 0, bufferSize);
                // The loop has the same shape as the upload loop. A 10,000-byte file read with a
                // 4096-byte buffer reports 4096, 8192 and then 10000 bytes done.
                while (readCount > 0)
                {
                    count += readCount;
                    outputStream.Write(buffer, 0, readCount);
                    readCount = ftpStream.Read(buffer, 0, bufferSize);
                    DownLoadState?.Invoke(contentLength, count);

                }

                ftpStream.Close();
                outputStream.Close();
                response.Close();
                // Reached only after all three streams are closed. It is not called on failure.
                FinishDownLoad?.Invoke();
            }
            catch (Exception ex)
            {
                // Everything opened so far is closed, and then the partial local file is removed.
                ftpStream?.Close();
                response?.Close();
                outputStream?.Close();
                File.Delete(savefilepath);
                // Only the message is carried into a new Exception, so the original exception type
                // and stack trace do not reach the caller.
                throw new Exception(ex.Message);
            }
        }
        #endregion

        #region 删除FTP文件
        /// <summary>
        /// 删除FTP文件
        /// </summary>
        /// <param name="address">FTP服务地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="fileName">文件名</param>
        public void Delete(string address, string user, string pwd, string fileName)
        {
            FtpWebResponse response = null;
            try
            {
                // StartDelete fires before the request is built. FinishDelete fires only after a
                // successful delete.
                StartDelete?.Invoke();
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(address + "/" + fileName));
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                reqFTP.Method = WebRequestMethods.Ftp.DeleteFile;
                reqFTP.KeepAlive = false;
                string result = String.Empty;
                response = (FtpWebResponse)reqFTP.GetResponse();
                long size = response.ContentLength;
                Stream datastream = response.GetResponseStream();
                StreamReader sr = new StreamReader(datastream);
                // The reply body is read and then dropped. Only the absence of an exception shows
                // that the delete succeeded.
                result = sr.ReadToEnd();
                sr.Close();
                datastream.Close();
                response.Close();
                FinishDelete?.Invoke();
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

        #region 获取指定FTP文件目录列表
        /// <summary>
        /// 获取指定文件目录
        /// </summary>
        /// <param name="address">FTP服务地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="ListType">列表类型（1：只列出文件，2：只列出目录，3：列出全部）</param>
        /// <param name="Detail">是否列出具体信息</param>
        /// <param name="Keyword">关键字查询</param>
        /// <returns></returns>
        public List<string> GetFileDirctoryList(string address, string user, string pwd, int ListType, bool Detail, string Keyword)
        {
            var FileDirctoryList = new List<string>();
            WebResponse reqResponse = null;
            StreamReader sr = null;
            try 
            {
                StartGetFileDirctoryList?.Invoke();
                // The address is used as is, with no name appended, so it must point at the
                // directory to list.
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(address));
                reqFTP.Credentials = new NetworkCredential(user, pwd);                
                //列出具体信息
                if (Detail) reqFTP.Method = WebRequestMethods.Ftp.ListDirectoryDetails;//列出细节,默认列出当前目录下文件和文件夹;;用LIST来取得文件夹和文件的列表，通过它得到的是一个长列表。
                else reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;//列出文件或文件夹名;用NLIST来取得文件或文件夹列表,只是名称列表。
               
                //提取响应
                reqResponse = reqFTP.GetResponse();
                sr = new StreamReader(reqResponse.GetResponseStream());
                // Each reply line is one entry, and the filtering below decides which lines are
                // kept.
                string row = sr.ReadLine();
                while (row != null)
                {
                    #region 关键字查询
                    //详细列表中目录行以d开头(Unix)或含<DIR>(Windows)，名称列表中含.的是文件
                    bool isFile = Detail ? !(row.StartsWith("d") || row.Contains("<DIR>")) : row.Contains(".");
                    // ListType 3 keeps every line, and any value other than 1, 2 or 3 returns an
                    // empty list. Keyword must not be null for types 1 and 2, because Trim is
                    // called on it.
                    if (ListType == 1)//文件列表
                    {
                        if (isFile)
                        {
                            // For files, the exact keywords "*.*" and blank keep every line.
                            if (Keyword.Trim() == "*.*" || Keyword.Trim() == "")
                            {
                                FileDirctoryList.Add(row);
                            }
                            else
                            {
                                // Any other keyword is matched as a plain, case-sensitive
                                // substring, not as a wildcard. "*.txt" keeps only lines holding
                                // that literal text, while "txt" keeps "a.txt".
                                if (row.IndexOf(Keyword.Trim()) > -1)
                                {
                                    FileDirctoryList.Add(row);
                                }
                            }
                        }
                    }
                    else if(ListType == 2)//文件夹列表
                    {
                        if (!isFile)
                        {
                            // For directories, the keyword that keeps every line is "*" rather
                            // than "*.*".
                            if (Keyword.Trim() == "*" || Keyword.Trim() == "")
                            {
                                FileDirctoryList.Add(row);
                            }
                            else
                            {
                                // Again a plain substring match, so "30" keeps both "306" and
                                // "3030".
                                if (row.IndexOf(Keyword.Trim()) > -1)
                                {
                                    FileDirctoryList.Add(row);
                                }
                            }
                        }
                    }
                    else if (ListType == 3)//全部显示
                    {
                        // Kept without testing either the dot or Keyword.
                        FileDirctoryList.Add(row);
                    }
                    #endregion

                    row = sr.ReadLine();
                }
                sr.Close();
                reqResponse.Close();
                return FileDirctoryList;
            }
            catch(Exception ex)
            {
                // Rethrown as a plain Exception with only the message. The finally block still
                // runs.
                throw new Exception(ex.Message);
            }
            finally
            {
                sr?.Close();
                reqResponse?.Close();
                // Because this is in finally, the finish callback follows every call, including
                // failed ones, just as the start callback at the top does.
                FinishGetFileDirctoryList?.Invoke();
            }
        }
        #endregion

        #region 创建FTP子文件夹
        /// <summary>
        /// 创建FTP子文件夹
        /// </summary>
        /// <param name="address">FTP服务地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="dirName">目录名</param>
        public void MakeDir(string address, string user, string pwd, string dirName)
        {
            try
            {
                // Sends one MKD request for address/dirName and makes no other requests, so it
                // creates no parent directories itself.
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(address + "/" + dirName));
                reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;
                reqFTP.UseBinary = true;
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                // Success is shown only by GetResponse returning. The stream is closed without
                // being read.
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                ftpStream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                // Only the message survives the rethrow.
                throw new Exception(ex.Message);
            }

        }
        #endregion

        #region 对FTP重命名
        /// <summary>
        /// 重命名FTP上文件或文件夹的名称
        /// </summary>
        /// <param name="address">FTP地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="currentFilename">旧文件名称或文件夹名称</param>
        /// <param name="newFilename">新的文件名称或文件夹名称</param>
        public void ReName(string address, string user, string pwd, string currentFilename, string newFilename)
        {
            try
            {
                // currentFilename is appended to the address, while RenameTo is sent as given, so
                // the server decides how a path inside newFilename is resolved.
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(address + "/" + currentFilename));
                reqFTP.Method = WebRequestMethods.Ftp.Rename;
                reqFTP.RenameTo = newFilename;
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
        #endregion

        #region 移动FTP文件
        /// <summary>
        /// 移动文件
        /// </summary>
        /// <param name="address">FTP服务地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="currentFilename">当前文件的名称</param>
        /// <param name="newDirectory">FTP文件所要移动的新目录及名称</param>
        public void MovieFile(string address,string user,string pwd, string currentFilename, string newDirectory)
        {
            // A move is a rename whose target carries a directory, such as "306/604.txt", so it
            // behaves exactly as ReName with the same arguments.
            ReName(address, user, pwd, currentFilename, newDirectory);
        }
        #endregion

        #region FTP上文件的大小
        /// <summary>
        /// 获取FTP文件的大小
        /// </summary>
        /// <param name="address">FTP服务地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="ftpfileName">FTP文件名</param>
        /// <returns></returns>
        public long GetFileSize(string address, string user, string pwd, string ftpfileName)
        {
            long fileSize = 0;
            try
            {
                // Sends SIZE for address/ftpfileName. The size the server reports comes back in
                // the response's ContentLength.
                FtpWebRequest reqFTP = (FtpWebRequest)WebRequest.Create(new Uri(address + "/" + ftpfileName));
                reqFTP.Credentials = new NetworkCredential(user, pwd);
                reqFTP.Method = WebRequestMethods.Ftp.GetFileSize;
                reqFTP.UseBinary = true;
                FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
                Stream ftpStream = response.GetResponseStream();
                fileSize=response.ContentLength;
                ftpStream.Close();
                response.Close();               
            }
            catch (Exception ex)
            {
                // Failures are rethrown, so the default of 0 is never returned for a failed call.
                throw new Exception(ex.Message);
            }
            return fileSize;
        }
        #endregion

        #region 删除目录
        /// <summary>
        /// 删除FTP上的目录
        /// </summary>
        /// <param name="address">FTP服务地址</param>
        /// <param name="user">FTP服务账户</param>
        /// <param name="pwd">FTP服务密码</param>
        /// <param name="urlpath">待删除目录</param>
        public void RemoveDirectory(string address, string user, string pwd, string urlpath)
        {
            FtpWebResponse response = null;
            try
            {
                string uri = address + "/" + urlpath; //path为待删除目录，如果是第一层目录就直接写目录名。如果在第二层目录就要写path="目录1/目录2"以此类推  
                FtpWebRequest request = (FtpWebRequest)WebRequest.Create(new Uri(uri));
                request.Credentials = new NetworkCredential(user, pwd);//指定ftp账户登录到服务器  
                request.KeepAlive = false;
                request.Method = WebRequestMethods.Ftp.RemoveDirectory;//指定执行什么命令  
                string result = String.Empty;
                // Sends RMD. As with Delete, the reply body is read and dropped, and success is
                // shown only by the absence of an exception.
                response = (FtpWebResponse)request.GetResponse();
                long size = response.ContentLength;
                Stream datastream = response.GetResponseStream();
                StreamReader sr = new StreamReader(datastream);
                result = sr.ReadToEnd();
                sr.Close();
                datastream.Close();
                response.Close();
            }
            catch (Exception ex)
            {
                // The same exception object is passed on, and the finally block closes the
                // response.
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
