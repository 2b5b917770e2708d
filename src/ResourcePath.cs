/// <summary>
/// Holds relative folder paths for game data, prefabs, textures and sounds as string constants. Two
/// properties build absolute paths from Application each time they are read.
/// </summary>
public class ResourcePath
{
	public const string GameDataPath			= "Data";
	public const string EffectPrefabsPath		= "Prefabs/Effect";
	public const string UIPrefabsPath			= "Prefabs/UI";
	public const string ObjectPrefabsPath		= "Prefabs/Objects";
	public const string StagePrefabsPath		= "Prefabs/Stage";

	public const string EffectUIPrefabsPath		= "Prefabs/EffectUI";
	public const string UnitPrefabsPath			= "Prefabs/Units";
	public const string MaterialPath			= "Graphics/Materials";
	public const string BGMDataPath				= "Sound/BGM";
	public const string SFXDataPath				= "Sound/SFX";
	public const string PlayerItemPrefabsPath	= "Prefabs/Item";
	public const string TexturePath				= "Graphics/Texture";
	public const string PlayerItemTexturePath	= "Graphics/Texture/Items";
    public const string FlagTexturePath = "Graphics/Texture/WorldFlags";
    public const string PlayerIconPath = "Graphics/Texture/GooglePlayerIcon";
	
	public static string PatchFileFullPathFromDisk{ get { return UnityEngine.Application.persistentDataPath; } }

	public static string PatchAttachmentsFullPath
	{ 
		get
		{
			// Goes up one level from the data folder, then into an Attachments/android folder.
			return UnityEngine.Application.dataPath + "/../Attachments/android/";
		}
	}
}
