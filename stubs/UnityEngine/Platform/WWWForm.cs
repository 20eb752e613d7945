// Stand-in for Unity's UnityEngine.WWWForm: the fields of a form to post, in the order added.
// Text fields are taken as UTF-8 when added (a null value throws, as its encoding fails). data is the
// body: "a=1&b=x+y" style application/x-www-form-urlencoded text while the form holds text only,
// multipart/form-data once binary data is added; headers holds the matching Content-Type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		private readonly List<string> names = new List<string>();
		private readonly List<byte[]> values = new List<byte[]>();
		private readonly List<string> fileNames = new List<string>();
		private readonly List<string> mimeTypes = new List<string>();
		private readonly string boundary = "----StandInFormBoundary" + Guid.NewGuid().ToString("N");
		private bool containsFiles;

		public WWWForm()
		{
		}

		public void AddField(string fieldName, string value)
		{
			names.Add(fieldName);
			values.Add(Encoding.UTF8.GetBytes(value));
			fileNames.Add(null);
			mimeTypes.Add("text/plain; charset=\"utf-8\"");
		}

		public void AddBinaryData(string fieldName, byte[] contents)
		{
			names.Add(fieldName);
			values.Add(contents);
			fileNames.Add(fieldName + ".dat");
			mimeTypes.Add("application/octet-stream");
			containsFiles = true;
		}

		public Dictionary<string, string> headers
		{
			get
			{
				var result = new Dictionary<string, string>();
				if (containsFiles)
				{
					result["Content-Type"] = "multipart/form-data; boundary=" + boundary;
				}
				else
				{
					result["Content-Type"] = "application/x-www-form-urlencoded";
				}
				return result;
			}
		}

		public byte[] data
		{
			get
			{
				using (var stream = new MemoryStream())
				{
					if (containsFiles)
					{
						for (int i = 0; i < names.Count; i++)
						{
							var part = new StringBuilder();
							part.Append("--").Append(boundary).Append("\r\n");
							part.Append("Content-Disposition: form-data; name=\"").Append(names[i]).Append('"');
							if (fileNames[i] != null)
							{
								part.Append("; filename=\"").Append(fileNames[i]).Append('"');
							}
							part.Append("\r\n");
							part.Append("Content-Type: ").Append(mimeTypes[i]).Append("\r\n\r\n");
							Write(stream, part.ToString());
							stream.Write(values[i], 0, values[i].Length);
							Write(stream, "\r\n");
						}
						Write(stream, "--" + boundary + "--\r\n");
					}
					else
					{
						for (int i = 0; i < names.Count; i++)
						{
							if (i > 0)
							{
								stream.WriteByte((byte)'&');
							}
							Write(stream, WebUtility.UrlEncode(names[i]));
							stream.WriteByte((byte)'=');
							byte[] escaped = WebUtility.UrlEncodeToBytes(values[i], 0, values[i].Length);
							stream.Write(escaped, 0, escaped.Length);
						}
					}
					return stream.ToArray();
				}
			}
		}

		private static void Write(Stream stream, string text)
		{
			byte[] b = Encoding.UTF8.GetBytes(text);
			stream.Write(b, 0, b.Length);
		}
	}
}
