/*
 * Holds a global table of named actions that is set by Init. An action counts as allowed unless
 * the table explicitly maps its name to false.
 */
using System.Collections.Generic;
using System.IO;
using Sytaria.Utils;

namespace Sytaria.Misc
{
	public static class SDBAllowedActions
	{
		private static IDictionary<string, bool> _actions;

		public static void Init(IDictionary<string, bool> actions)
		{
			_actions = actions;
		}

		public static bool IsAllowed(string action)
		{
			bool isAllowed = true;
			if (action != null && _actions != null)
			{
				if (_actions.TryGetValue(action, out isAllowed))
				{
					return isAllowed;
				}
			}
			// Null names, unknown names and calls made before Init all count as allowed.
			return true;
		}

		public static bool IsImageExportAllowed()
		{
			// Image export is allowed only when a CotabReader directory exists under the current
			// directory.
			return Directory.Exists(Path.Combine(SDBPreferences.currentDirectory, "CotabReader"));
		}
	}
}
