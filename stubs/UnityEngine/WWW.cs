// Stand-in for UnityEngine.WWW: reads a local file (file:// or a plain path) at once; no network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	[Obsolete("Use UnityWebRequest")]
	public class WWW
	{
		public WWW(string url)
		{
			string path = url.StartsWith("file://") ? url.Substring("file://".Length) : url;
			if (File.Exists(path))
			{
				bytes = File.ReadAllBytes(path);
			}
		}

		readonly byte[] bytes = new byte[0];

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
	}
}
