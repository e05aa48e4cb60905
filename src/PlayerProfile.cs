using System;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace TimeManagerEngine
{
	// Keeps the saved data (profiles, progress, settings) in an XML file under Application.persistentDataPath.
	public class PlayerProfile : wqGlobalSingletonBehaviour<PlayerProfile>
	{
		const string fileName = "profiles.xml";

		PlayerProfileData loadedData;

		public PlayerProfileData data
		{
			get
			{
				if (loadedData == null)
				{
					Load();
				}
				return loadedData;
			}
		}

		string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, fileName); }
		}

		public override void DoAwake()
		{
			base.DoAwake();
			if (loadedData == null)
			{
				Load();
			}
		}

		public void Save()
		{
			try
			{
				var folder = Path.GetDirectoryName(Path.GetFullPath(FilePath));
				Directory.CreateDirectory(folder);
				var serializer = new XmlSerializer(typeof(PlayerProfileData));
				using (var writer = new StreamWriter(FilePath))
				{
					serializer.Serialize(writer, data);
				}
			}
			catch (Exception e)
			{
				Debug.LogError("PlayerProfile: can't save " + FilePath + ": " + e.Message);
			}
		}

		void Load()
		{
			loadedData = null;
			if (File.Exists(FilePath))
			{
				try
				{
					var serializer = new XmlSerializer(typeof(PlayerProfileData));
					using (var reader = new StreamReader(FilePath))
					{
						loadedData = serializer.Deserialize(reader) as PlayerProfileData;
					}
				}
				catch (Exception e)
				{
					Debug.LogError("PlayerProfile: can't read " + FilePath + ": " + e.Message);
				}
			}
			if (loadedData == null)
			{
				loadedData = new PlayerProfileData();
			}
			loadedData.Normalize();
		}
	}
}
