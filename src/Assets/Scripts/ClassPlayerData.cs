/*
 * Serializable records for a day's two picked choices and their scores, an owned item with its
 * equip flag, and an owned file with its opened flag.
 */
using System;

// 選択肢の選択状態（日毎）
[Serializable]
public class ClassChoiceMsg
{
	public int firstChoice;
	public int firstScore;
	public int secondChoice;
	public int secondScore;
}

// 所持アイテム
[Serializable]
public class ClassHasItem
{
	public int itemId;
	public bool equip;
}

// 所持ファイル
[Serializable]
public class ClassHasFile
{
	public int fileId;
	public bool opened;
}
