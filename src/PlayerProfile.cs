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

		// Read from the file on first use; new data when there is no file yet.
		public PlayerProfileData data
		{
			get
			{
				if (loadedData == null)
				{
					loadedData = File.Exists(FilePath) ? Load() : new PlayerProfileData();
				}
				return loadedData;
			}
		}

		string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath, fileName); }
		}

		public void Save()
		{
			var serializer = new XmlSerializer(typeof(PlayerProfileData));
			using (var writer = new StreamWriter(FilePath))
			{
				serializer.Serialize(writer, data);
			}
		}

		PlayerProfileData Load()
		{
			var serializer = new XmlSerializer(typeof(PlayerProfileData));
			using (var reader = new StreamReader(FilePath))
			{
				return (PlayerProfileData)serializer.Deserialize(reader);
			}
		}
	}
}
