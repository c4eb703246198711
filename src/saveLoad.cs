/*
 * Stores one dataForSave object as a binary-formatted save.gd file in the persistent data folder.
 * Save overwrites any existing file, and Load returns null when there is no file.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

public static class saveLoad 
{
	//ôóíêöèè
	public static void Save(dataForSave DATA)
	{
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(Application.persistentDataPath + "/save.gd"); 
		
		
		bf.Serialize(file, DATA);  
		file.Close();
	}//end func
		
	public static dataForSave Load()
	{
		
		
		dataForSave data = null;
		
		if(File.Exists(Application.persistentDataPath + "/save.gd"))
		{
			BinaryFormatter bf = new BinaryFormatter();
			using (FileStream saveFile = File.Open(Application.persistentDataPath + "/save.gd", FileMode.Open))
			{
				// A file that doesn't hold a dataForSave makes Deserialize or the cast throw;
				// nothing here catches it, so the exception reaches the caller.
				data = (dataForSave)bf.Deserialize(saveFile);
			}
		}
		
		return data;
	}//end func
}//end class
