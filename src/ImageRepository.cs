using System;
using System.IO;
using ALBELOR.Net;
using ALBELOR.Sys;
using ALBELOR.UI.React;
using ALBELOR.UI.Web;
using VNode = ALBELOR.UI.React.VNode;

namespace ALBELOR.MUI;

public class ImageRepository
{
	public readonly string CommandName;

	public readonly string BaseFilePath;

	/// <summary>
	/// Combines relativePath with BaseFilePath and normalizes it, so ".." segments are resolved
	/// before the prefix check rejects anything outside the base directory.
	/// </summary>
	private string GetPathFromRequest(string relativePath)
	{
		string fullPath = Path.GetFullPath(Path.Combine(BaseFilePath, relativePath));
		if (!fullPath.StartsWith(BaseFilePath))
		{
			throw new Exception($"{fullPath} [{relativePath}] has to start with {BaseFilePath}");
		}
		return fullPath;
	}

	/// <summary>
	/// Takes the "file" query value; if that file is missing, it tries the same path without its
	/// last extension, e.g. "a/b.png" then "a/b", and returns true with no response when neither
	/// exists.
	/// </summary>
	public bool HandleRequest(HttpHandlerArgs args)
	{
		string requestedFile = args.Request["file"];
		string pathFromRequest = GetPathFromRequest(requestedFile);
		string fileName = Path.GetFileName(pathFromRequest);
		if (!File.Exists(pathFromRequest))
		{
			pathFromRequest = Path.Combine(Path.GetDirectoryName(pathFromRequest), Path.GetFileNameWithoutExtension(pathFromRequest));
			if (!File.Exists(pathFromRequest))
			{
				return true;
			}
		}
		HttpResponse httpResponse = new HttpResponse();
		// The stream keeps the requested file name even when the extension-less fallback is
		// served.
		SimpleFileStream simpleFileStream = new SimpleFileStream(pathFromRequest, fileName);
		httpResponse.AddMimeContent(args.Request, simpleFileStream);
		httpResponse.Expires = new DateTime(2100, 1, 1);
		args.Response = httpResponse;
		return true;
	}

	public ImageRepository(string baseFilePath, string commandName = null)
	{
		// Ending the base on a separator makes the prefix checks match whole directory names, so
		// "img2" doesn't pass for base "img".
		BaseFilePath = Path.GetFullPath(FileTools.MakePathEndOnSeparator(baseFilePath));
		CommandName = commandName ?? Path.GetFileName(baseFilePath);
	}

	/// <summary>
	/// Expects a full path under the base and compares with exact case.
	/// </summary>
	private string GetPathForRequest(string filePath)
	{
		if (!filePath.StartsWith(BaseFilePath))
		{
			throw new Exception(filePath + " has to start with " + BaseFilePath + ", case matters");
		}
		return filePath.Substring(BaseFilePath.Length);
	}

	private string GetUrlForPath(string relativePath)
	{
		if (relativePath == null)
		{
			return null;
		}
		string pathForRequest = GetPathForRequest(relativePath);
		// For command "img" and path "a/b.png" this gives "img?file=a%2Fb.png", which
		// HandleRequest resolves back.
		return CommandName + "?file=" + System.Net.WebUtility.UrlEncode(pathForRequest);
	}

	[Hidden]
	public VNode Image(string path, Style style = null, Action onclick = null)
	{
		return new VNode(VNodeType.Image)
		{
			Style = style,
			Value = GetUrlForPath(path),
			OnClick = onclick
		};
	}
}
