// PlayerDataController.sceneSt の値
public static class SceneFlag {
	/// <summary>
	/// Aliases Define's constant so both names compare equal against sceneSt.
	/// </summary>
	public const int _TITLE = Define.TYPE_SCENE_TITLE;
}
