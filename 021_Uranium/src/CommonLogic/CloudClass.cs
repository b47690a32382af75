namespace CommonLogic.AbstractClasses
{
using CommonLogic.Objects;
using System.Collections.Generic;

/// <summary>
/// Base of the transfer program's cloud back ends: the state they share and the operations the
/// program calls on whichever back end is chosen.
/// </summary>
public abstract class CloudClass
{
  public bool isVSSEnabled;
  public string consoleError = string.Empty;
  public long currentFileByteDone;

  public abstract string getAccount();
  public abstract string getCloudServiceName();
  public abstract string getRemotePath(string post);
  public abstract void setLoginParameters(string login, string pass);
  public abstract void connect();
  public abstract IEnumerable<string> getContainers();
  public abstract IEnumerable<FileDetails> getFileList(string enumerationPath, bool fetchDetailsOption = false, bool includeSubfolders = false);
  public abstract bool addContainer(string pathe);
  public abstract bool deleteContainer(string pathe);
  public abstract bool addFolder(string path);
  public abstract bool delete(string pathe, bool prefix);
  public abstract void Download(transferDetails download);
  public abstract void Upload(transferDetails upload);
  public abstract string generateRemotePath(string remoteFolder, string locaPath, string localSaveFolder);
  public abstract string generateLocalPath(string remotePath, string localPath, string localBase);
  public abstract bool fileExists(string pathe);
  public abstract FileDetails getFileInfo(string pathe);
  public abstract bool containerExists(string remoteFolder);
  public abstract bool checkLoginData(string host, string login, string password);
}
}
