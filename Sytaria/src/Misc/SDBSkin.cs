/*
 * Loads a splash image, an icon and two strings from a named resource set in the entry assembly
 * when Init is called, and serves them through getters that return null until then.
 */
using System;
using System.Drawing;
using System.CodeDom.Compiler;
using System.Resources;
using System.Reflection;

namespace Sytaria.Misc
{
	public static class SDBSkin
	{
		private static System.Drawing.Image _splash;
		private static System.Drawing.Icon _icon;
		private static string _editor;

		private static string _application;

		public static void Init(string resourceFile)
		{
			String resource=resourceFile;
			// Each lookup has its own try, so one failing entry leaves the others loaded.
			ResourceManager res = new ResourceManager(resource,Assembly.GetEntryAssembly());
			try
			{
				_splash=(System.Drawing.Image)res.GetObject("Splash");
			}
			catch(Exception)
			{
			}

			try
			{
				_icon=(System.Drawing.Icon)res.GetObject("Icon");
			}
			catch(Exception)
			{
			}

			try
			{
				_editor=(string)res.GetObject("Editor");
			}
			catch(Exception)
			{
			}

			try
			{
				// GetObject returns null for a missing name and null casts to string, so _editor
				// is copied only when the lookup or cast throws, for example when the resource set
				// itself is missing or the entry is not a string.
				_application=(string)res.GetObject("Application");
			}
			catch(Exception)
			{
				_application=_editor;
			}
		}

		public static System.Drawing.Image GetSplash()
		{
			return _splash;
		}

		public static System.Drawing.Icon GetIcon()
		{
			return _icon;
		}

		public static string GetEditor()
		{
			return _editor;
		}

		public static string GetApplication()
		{
			return _application;
		}
	}
}
