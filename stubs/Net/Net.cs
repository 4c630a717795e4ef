// Stand-in for the framework's ALBELOR.Net MIME content, and ALBELOR.UI.Web's HTTP handler types.
// Written from the library's call sites; MIME types come from the MimeTypes package.
using ALBELOR.Net;

namespace ALBELOR.Net
{
    public interface IMimeContent
    {
        byte[] Content { get; }
        string MimeType { get; }
        string FileName { get; }
    }

    public class MimeContent(byte[] content, string mimeType, string fileName) : IMimeContent
    {
        public MimeContent(byte[] content, string fileName) : this(content, MimeTypeMapper.GetMimeType(fileName), fileName) { }

        public byte[] Content { get; } = content;
        public string MimeType { get; } = mimeType;
        public string FileName { get; } = fileName;
    }

    public static class MimeTypeMapper
    {
        public static string GetMimeType(string fileName) => Stubs.MimeTypes.GetMimeType(fileName);
    }
}

namespace ALBELOR.UI.Web
{
    /// <summary>A file read from disk, sent under the given name.</summary>
    public class SimpleFileStream(string path, string fileName) : MimeContent(File.ReadAllBytes(path), fileName);

    public class HttpRequest(IDictionary<string, string> query)
    {
        public string this[string name] => query[name];
    }

    public class HttpHandlerArgs(HttpRequest request)
    {
        public HttpRequest Request { get; } = request;
        public HttpResponse? Response { get; set; }
    }

    public class HttpResponse
    {
        public IMimeContent? Content { get; private set; }
        public DateTime Expires { get; set; }

        public void AddMimeContent(HttpRequest request, IMimeContent content) => Content = content;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class HiddenAttribute : Attribute { }
}

namespace ALBELOR.MQ
{
    /// <summary>A command; the stand-in host executes it in-process, and one that throws has failed.</summary>
    public interface ICommand
    {
        void Execute();
    }
}
