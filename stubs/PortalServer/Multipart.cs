// Portal replacement server, written from the project's callers of the portal client.
// Reads a multipart/form-data body (the client's uploads: a "document" JSON part and a "file" part).
using System;
using System.Collections.Generic;
using System.Text;

namespace PortalServer
{
    public class MultipartPart
    {
        public string Name;
        public string FileName;
        public byte[] Content;
    }

    public static class Multipart
    {
        public static string Boundary(string contentType)
        {
            if (string.IsNullOrEmpty(contentType) || !contentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase))
                return null;
            foreach (string piece in contentType.Split(';'))
            {
                string p = piece.Trim();
                if (p.StartsWith("boundary=", StringComparison.OrdinalIgnoreCase))
                    return p.Substring(9).Trim('"');
            }
            return null;
        }

        public static List<MultipartPart> Parse(byte[] body, string boundary)
        {
            var parts = new List<MultipartPart>();
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary);
            byte[] headerEnd = Encoding.ASCII.GetBytes("\r\n\r\n");
            int pos = IndexOf(body, delimiter, 0);
            while (pos >= 0)
            {
                int start = pos + delimiter.Length;
                if (start + 1 < body.Length && body[start] == '-' && body[start + 1] == '-')
                    break; // closing delimiter
                start += 2; // CRLF after the delimiter
                int headersEnd = IndexOf(body, headerEnd, start);
                if (headersEnd < 0)
                    break;
                int next = IndexOf(body, delimiter, headersEnd + 4);
                if (next < 0)
                    break;
                int contentEnd = next - 2; // CRLF before the next delimiter
                var part = new MultipartPart();
                string headers = Encoding.UTF8.GetString(body, start, headersEnd - start);
                foreach (string line in headers.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                {
                    if (!line.StartsWith("Content-Disposition:", StringComparison.OrdinalIgnoreCase))
                        continue;
                    part.Name = Attribute(line, "name");
                    part.FileName = Attribute(line, "filename");
                }
                int length = Math.Max(0, contentEnd - (headersEnd + 4));
                part.Content = new byte[length];
                Buffer.BlockCopy(body, headersEnd + 4, part.Content, 0, length);
                parts.Add(part);
                pos = next;
            }
            return parts;
        }

        private static string Attribute(string header, string name)
        {
            foreach (string piece in header.Split(';'))
            {
                string p = piece.Trim();
                if (p.StartsWith(name + "=", StringComparison.OrdinalIgnoreCase))
                    return p.Substring(name.Length + 1).Trim('"');
            }
            return null;
        }

        private static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
