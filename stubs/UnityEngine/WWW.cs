// Stand-in for UnityEngine.WWW: reads a local file (file:// or a plain path) at once; no network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	[Obsolete("Use UnityWebRequest")]
	public class WWW : IDisposable
	{
		public WWW(string url)
		{
			this.url = url;
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (path.Length > 2 && path[0] == '/' && path[2] == ':')
			{
				path = path.Substring(1);
			}
			if (path.Contains("://"))
			{
				error = "Cannot connect to destination host";
			}
			else if (!File.Exists(path))
			{
				error = "Couldn't open file " + path;
			}
			else
			{
				bytes = File.ReadAllBytes(path);
			}
		}

		public string url { get; }
		public string error { get; }
		public byte[] bytes { get; } = new byte[0];
		public bool isDone { get { return true; } }

		public string text { get { return Encoding.UTF8.GetString(bytes).TrimStart('\uFEFF'); } }

		public Texture2D texture
		{
			get
			{
				var t = new Texture2D(2, 2);
				t.LoadImage(bytes);
				return t;
			}
		}

		public void Dispose()
		{
		}
	}
}
