/*
 * Keeps an in-memory list of cases plus one selected current case. The favorite and non-favorite
 * views are deferred filters over that same list, so they reflect later Add and Delete calls.
 */
using SydeNo.ModelUtils;
using CommonServiceLocator;
using System.Collections.Generic;
using System.Linq;
using Unity;


namespace ScageBusinessLibrary.Cases
{
    public class CaseManager : ICaseManager
    {
        /// <summary>
        /// Yields null while Cases is null; otherwise the filter is re-run on each enumeration.
        /// </summary>
        public IEnumerable<IScageCase> FavoriteCases => Cases?.Where(n => n.IsFavorite);

        public IEnumerable<IScageCase> NotFavoriteCases => Cases?.Where(n => !n.IsFavorite);

        public IList<IScageCase> Cases { get; set; }

        public IScageCase CurrentCase { get; set; }

        public void Add(IScageCase scageCase) => Cases.Add(scageCase);

        public void Delete(IScageCase scageCase) => Cases.Remove(scageCase);

        public CaseManager() => Cases = new List<IScageCase>();

        [Unity.InjectionConstructor]
        public CaseManager(IScageCase scageCase) : this()
        {
            // Add and use this case
            Cases.Add(scageCase);
            CurrentCase = scageCase;

        }
    }
}
