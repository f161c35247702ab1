/*
 * Holds the list of cases and a current case, with add and delete operations and read-only
 * FavoriteCases and NotFavoriteCases views.
 */
using System.Collections.Generic;

namespace ScageBusinessLibrary.Cases
{
    public interface ICaseManager
    {
        IEnumerable<IScageCase> FavoriteCases { get; }
        IEnumerable<IScageCase> NotFavoriteCases { get; }
        IList<IScageCase> Cases { get; set; }

        IScageCase CurrentCase { get; set; }

        void Add(IScageCase scageCase);

        void Delete(IScageCase scageCase);
    }
}
