// Stand-in for the host's component category registrar (the plug-in API's CategoryRegistrar),
// which can't be had here. It keeps, for the whole process, which class ID implements which
// categories, in place of the registry.
using System;
using System.Collections.Generic;

namespace Invelos.DVDProfilerPlugin.CategoryRegistrar
{
	/// <summary>
	/// Registers and unregisters the categories a class implements.
	/// </summary>
	public interface ICatRegister
	{
		void RegisterClassImplCategories(ref Guid rclsid, int cCategories, Guid[] rgcatid);
		void UnRegisterClassImplCategories(ref Guid rclsid, int cCategories, Guid[] rgcatid);
	}

	/// <summary>
	/// The process-wide category registrar.
	/// </summary>
	public class StdComponentCategoriesMgr : ICatRegister
	{
		private static readonly Dictionary<Guid, List<Guid>> categoriesByClass = new Dictionary<Guid, List<Guid>>();

		public void RegisterClassImplCategories(ref Guid rclsid, int cCategories, Guid[] rgcatid)
		{
			lock (categoriesByClass)
			{
				List<Guid> categories;
				if (!categoriesByClass.TryGetValue(rclsid, out categories))
					categoriesByClass[rclsid] = categories = new List<Guid>();
				for (int i = 0; i < cCategories; i++)
					if (!categories.Contains(rgcatid[i]))
						categories.Add(rgcatid[i]);
			}
		}

		public void UnRegisterClassImplCategories(ref Guid rclsid, int cCategories, Guid[] rgcatid)
		{
			lock (categoriesByClass)
			{
				List<Guid> categories;
				if (!categoriesByClass.TryGetValue(rclsid, out categories))
					return;
				for (int i = 0; i < cCategories; i++)
					categories.Remove(rgcatid[i]);
				if (categories.Count == 0)
					categoriesByClass.Remove(rclsid);
			}
		}

		/// <summary>
		/// The class IDs registered under a category, as the host asks for its plug-ins.
		/// </summary>
		public static List<Guid> GetClassesOfCategory(Guid catid)
		{
			lock (categoriesByClass)
			{
				List<Guid> classes = new List<Guid>();
				foreach (KeyValuePair<Guid, List<Guid>> entry in categoriesByClass)
					if (entry.Value.Contains(catid))
						classes.Add(entry.Key);
				return classes;
			}
		}
	}
}
