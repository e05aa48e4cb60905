/*
 * Loads the localized logo PNG from streaming assets when the object starts and puts it on the
 * renderer's material as its main texture. Android and iOS read it through WWW as a URL. Other
 * platforms read the bytes straight from disk.
 */
using UnityEngine;
using System.Collections;


namespace TimeManagerEngine
{
	public class LogoLoader : MonoBehaviour
	{
		public MeshRenderer	logoRender;
		IEnumerator Start() 
		{
			string filename = System.IO.Path.Combine(Application.streamingAssetsPath, "Localization/game_logo.png");
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
			{
				// On these platforms the file is fetched as a URL, so a plain path gets a file
				// scheme prefix.
				if( !filename.Contains( @"://" ) )
					filename = "file://" + filename;
                WWW www = new WWW(filename);
				yield return www;
                logoRender.material.mainTexture = www.texture;
			}
            else
			{
				{
					// The 4x4 size is only a starting size, because LoadImage replaces it with the
					// PNG's own dimensions.
					Texture2D	temp = new Texture2D( 4, 4 );

					using( System.IO.FileStream	texStream = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read ) )
					{
						byte[] ba = new byte[ texStream.Length ];
						texStream.Read(ba, 0, (int) texStream.Length );
						temp.LoadImage( ba );
					}

					logoRender.material.mainTexture = temp;
				}
			}
        }
	}
}
