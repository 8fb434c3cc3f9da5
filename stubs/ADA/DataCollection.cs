// Stand-in for the ADA analytics kit: record base types, and DataCollection, which writes each
// record as one JSON line (LitJson) to a log file, with the game's identifiers from GameInfo.
using System;
using System.IO;
using LitJson;

public class ADAData
{
	public string key;
	public string game;
	public string schema;
	public string player;
}

public class ADAPlayerAction : ADAData { }

public class ADAUnitStart : ADAData
{
	public string name;
	public string parent_name;
}

public class ADAUnitEnd : ADAData
{
	public string name;
	public string parent_name;
}

public static class DataCollection
{
	/// <summary>Where the records go, one JSON object a line.</summary>
	public static string LogFile = "ada_log.jsonl";

	public static void LogPlayerAction(ADAPlayerAction action) { Write(action); }
	public static void StartUnit(ADAUnitStart unit) { Write(unit); }
	public static void EndUnit(ADAUnitEnd unit) { Write(unit); }

	static void Write(ADAData record)
	{
		record.key = record.GetType().Name;
		record.game = GameInfo.GAME_NAME;
		record.schema = GameInfo.SCHEMA;
		record.player = GameInfo.PLAYERNAME;
		File.AppendAllText(LogFile, JsonMapper.ToJson(record) + Environment.NewLine);
	}
}
