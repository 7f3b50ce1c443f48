// Replacement for the level manager asset, written from its callers in src/: it reads the level
// configuration that ships with the game (levels.txt) and loads each level's scene through the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		public enum Type { Other, Level }

		static MadLevelConfiguration.Level current;

		public static MadLevelConfiguration activeConfiguration { get; } = MadLevelConfiguration.Load(Path.Combine(AppContext.BaseDirectory, "levels.txt"));

		/// <summary>The current level's arguments, empty before a level is loaded.</summary>
		public static string arguments { get { return current?.arguments ?? ""; } }

		public static string currentGroupName { get { return current == null ? null : activeConfiguration.groups[current.groupId].name; } }

		/// <summary>An extension is one more scene that follows the level's own scene.</summary>
		public static bool hasExtension { get { return !string.IsNullOrEmpty(current?.extension); } }

		public static bool CanContinue() { return hasExtension && Application.loadedLevelName != current.extension; }

		public static void Continue() { Application.LoadLevel(current.extension); }

		public static bool HasNextInGroup(Type type) { return NextInGroup(type) != null; }

		public static void LoadNextInGroup(Type type) { Load(NextInGroup(type)); }

		public static void LoadLevelByName(string levelName)
		{
			var level = activeConfiguration.FindLevelByName(levelName);
			if (level == null)
				Debug.LogError("No level named " + levelName);
			else
				Load(level);
		}

		static MadLevelConfiguration.Level NextInGroup(Type type)
		{
			return activeConfiguration.levels
				.Where(level => current != null && level.groupId == current.groupId && level.type == type && level.order > current.order)
				.OrderBy(level => level.order).FirstOrDefault();
		}

		static void Load(MadLevelConfiguration.Level level)
		{
			current = level;
			Application.LoadLevel(level.sceneName);
		}
	}

	public class MadLevelConfiguration
	{
		public class Group
		{
			public int id;
			public string name;
		}

		public class Level
		{
			public string name, sceneName, arguments, extension;
			public MadLevel.Type type;
			public int groupId, order;
		}

		public List<Group> groups = new List<Group>();
		public List<Level> levels = new List<Level>();

		public Level FindLevelByName(string name) { return levels.FirstOrDefault(level => level.name == name); }

		public Group FindGroupByName(string name) { return groups.FirstOrDefault(group => group.name == name); }

		/// <summary>One level a line: name, type, group, order, scene, arguments and extension, tab-separated.</summary>
		internal static MadLevelConfiguration Load(string path)
		{
			var configuration = new MadLevelConfiguration();
			foreach (var line in File.ReadAllLines(path).Where(line => line.Length > 0 && !line.StartsWith("#")))
			{
				var cells = line.Split('\t').Concat(new[] { "", "" }).ToArray();
				var group = configuration.FindGroupByName(cells[2]);
				if (group == null)
					configuration.groups.Add(group = new Group { id = configuration.groups.Count, name = cells[2] });
				configuration.levels.Add(new Level {
					name = cells[0], type = Enum.Parse<MadLevel.Type>(cells[1]), groupId = group.id,
					order = int.Parse(cells[3]), sceneName = cells[4], arguments = cells[5], extension = cells[6] });
			}
			return configuration;
		}
	}
}
