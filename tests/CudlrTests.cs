/*
 * Checks the CUDLR response helpers and RequestContext against a real HttpListener on the
 * loopback. Serve finds a free port by binding a TcpListener to port 0, then starts an
 * HttpListener on that port. It sends the GET before blocking on GetContext, and lets the test's
 * callback write the response. It then closes the response, and waits for and buffers the client's
 * reply so it can be read after both objects are disposed.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The CUDLR web console helpers (src/CUDLR/CUDLR.cs) answering real requests on the loopback
public class CudlrTests
{
    // Serves one GET of the path with the answer, and gives the client's response.
    static HttpResponseMessage Serve(string path, Action<HttpListenerContext> answer)
    {
        TcpListener _free = new TcpListener(IPAddress.Loopback, 0);
        _free.Start();
        // Port 0 makes the system pick an unused port. It is released again so the HttpListener
        // can bind to it.
        int _port = ((IPEndPoint)_free.LocalEndpoint).Port;
        _free.Stop();

        string _prefix = "http://" + IPAddress.Loopback + ":" + _port + "/";
        using (HttpListener _listener = new HttpListener())
        using (HttpClient _client = new HttpClient())
        {
            _listener.Prefixes.Add(_prefix);
            _listener.Start();
            // The request is started before GetContext, because GetContext blocks this thread
            // until a request arrives.
            Task<HttpResponseMessage> _get = _client.GetAsync(_prefix.TrimEnd('/') + path);
            HttpListenerContext _context = _listener.GetContext();
            answer(_context);
            // Closing the response completes it, and only then can the client's task finish for
            // _get.Result.
            _context.Response.Close();
            HttpResponseMessage _response = _get.Result;
            // The body is buffered before the using block disposes the client, so the returned
            // content can still be read.
            _response.Content.LoadIntoBufferAsync().Wait();
            return _response;
        }
    }

    [Fact]
    public void WriteString_SendsText_EmptySendsNoBody()
    {
        Host.Reset();

        HttpResponseMessage _text = Serve("/", c => c.Response.WriteString("héllo", "text/html"));
        Assert.Equal(HttpStatusCode.OK, _text.StatusCode);
        // "héllo" is five characters, but é takes two bytes in UTF-8, so the length is 6.
        Assert.Equal(6, _text.Content.Headers.ContentLength);
        Assert.Equal("text/html", _text.Content.Headers.ContentType.MediaType);
        Assert.Equal("héllo", _text.Content.ReadAsStringAsync().Result);

        HttpResponseMessage _empty = Serve("/", c => c.Response.WriteString(string.Empty));
        Assert.Equal(HttpStatusCode.OK, _empty.StatusCode);
        Assert.Empty(_empty.Content.ReadAsByteArrayAsync().Result);
        // An empty string writes no body and sets no content type.
        Assert.Null(_empty.Content.Headers.ContentType);
    }

    [Fact]
    public void WriteBytes_And_WriteFile_SendTheBytes_DownloadIsAnAttachment()
    {
        Host.Reset();
        string _file = Path.Combine(Path.GetTempPath(), "cudlr-" + Guid.NewGuid().ToString("N") + ".log");
        File.WriteAllText(_file, "line 1\nline 2\n");

        HttpResponseMessage _bytes = Serve("/", c => c.Response.WriteBytes(new byte[] { 1, 2, 3 }));
        Assert.Equal(HttpStatusCode.OK, _bytes.StatusCode);
        Assert.Equal(new byte[] { 1, 2, 3 }, _bytes.Content.ReadAsByteArrayAsync().Result);

        HttpResponseMessage _download = Serve("/", c => c.Response.WriteFile(_file, "text/plain", true));
        Assert.Equal(HttpStatusCode.OK, _download.StatusCode);
        Assert.Equal(14, _download.Content.Headers.ContentLength);
        Assert.Equal("text/plain", _download.Content.Headers.ContentType.MediaType);
        // With true as the third argument, the file goes out as an attachment named after the
        // file. The inline call below, with no flags, sends no Content-disposition header.
        Assert.Equal("attachment; filename=" + Path.GetFileName(_file), string.Join(",", _download.Content.Headers.GetValues("Content-disposition")));
        Assert.Equal("line 1\nline 2\n", _download.Content.ReadAsStringAsync().Result);

        HttpResponseMessage _inline = Serve("/", c => c.Response.WriteFile(_file));
        Assert.False(_inline.Content.Headers.Contains("Content-disposition"));
        File.Delete(_file);
    }

    [Fact]
    public void RequestContext_DecodesThePath_RootIsIndex()
    {
        Host.Reset();
        string _decoded = null;
        string _root = null;

        // The %20 in the request path arrives decoded as a space, and the bare root path is
        // reported as /index.html.
        Serve("/my%20log.txt", c => _decoded = new CUDLR.RequestContext(c).path);
        Serve("/", c => _root = new CUDLR.RequestContext(c).path);

        Assert.Equal("/my log.txt", _decoded);
        Assert.Equal("/index.html", _root);
    }
}
