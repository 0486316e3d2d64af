/*
 * Keeps the five most recently registered study file names in a queue, mirrored in a hashtable for
 * membership tests, and persists them to a per-user '.history' file beside the executing assembly.
 * Register adds a name, drops the oldest when full, then saves and raises Update. Load replays the
 * file through Register with saving and the event suppressed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Sytaria.Utils;

namespace Sytaria.Misc
{
	public static class SDBStudyHistory
	{
		public static Queue Recents
		{
			get
			{
				return _recents;
			}
		}

		public static void Disable()
		{
			_disabled=true;
		}

		public static void Enable()
		{
			_disabled=false;
		}

		private static Queue _recents=new Queue();
		private static Hashtable _currents=new Hashtable();
		private static int _maxQueued=5;
		private static bool _loading=false;
		private static bool _disabled=false;

		public static event UpdateHandler Update;
		public delegate void UpdateHandler();

		public static void Register(string fileName)
		{
			if(_disabled) return;

			// A name already present is ignored and keeps its place; the comparison is
			// case-sensitive.
			if(_currents.Contains(fileName)) return;

			// Example: with five names queued, registering a sixth drops the first, so replaying a
			// longer file keeps only its last five.
			if(_recents.Count==_maxQueued)
			{
				object oldest=_recents.Dequeue();
				_currents.Remove(oldest);
			}
			_recents.Enqueue(fileName);
			_currents.Add(fileName,fileName);
			if(!_loading)
			{
				Save();
				if(Update!=null)
				{
					Update();
				}
			}

		}

		private static string GetFileName()
		{
			// CodeBase is a URI; its LocalPath is the plain local path.
			return Path.Combine(Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath),
				Environment.UserName+".history");
		}

		public static void Load()
		{
			if(_disabled) return;

			_loading=true;
			try
			{
				string fileName=GetFileName();
				if(File.Exists(fileName))
				{
					using(StreamReader sr=new StreamReader(fileName))
					{
						string line;
						while((line=sr.ReadLine())!=null)
						{
							Register(line);
						}
					}
				}
			}
			catch(Exception)
			{}
			// Reset after the catch, so a failed load does not leave saving and Update suppressed.
			_loading=false;

		}
	
		public static void Save()
		{
			try
			{
				using(TextWriter sw=new StreamWriter(GetFileName(),false))
				{
					foreach(object item in _recents)
					{
						string line=item as string;
						sw.WriteLine(line);
					}
				}
			}
			catch(Exception e)
			{
				Logger.Error(e.ToString());
			}

		}
	}
}
