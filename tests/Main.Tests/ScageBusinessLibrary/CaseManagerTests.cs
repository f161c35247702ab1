/*
 * Checks that CaseManager starts with its injected case as both its only case and its current
 * case. It also checks that the favorite and non-favorite lists follow each case's current Name
 * and IsFavorite, and that deleting another case keeps the current one.
 */
using System.Linq;
using ScageBusinessLibrary.Cases;
using Xunit;

namespace Main.Tests.ScageBusinessLibrary
{
    public class CaseManagerTests
    {
        [Fact]
        public void Case_manager_adds_renames_and_removes_cases_around_its_current_case()
        {
            // As Unity builds it for a new file: the injected case is the only one and the current one.
            var first = new ScageCase(null, null) { Name = "Case 1" };
            var manager = new CaseManager(first);
            Assert.Same(first, manager.CurrentCase);
            Assert.Same(first, manager.Cases.Single());

            var second = new ScageCase(null, null) { Name = "Case 2" };
            manager.Add(second);
            // Renaming and flagging happen after Add, so the favorite lists must read each case's
            // live state rather than the state it had when added.
            second.Name = "Quay wall";
            second.IsFavorite = true;
            Assert.Equal(new[] { "Quay wall" }, manager.FavoriteCases.Select(c => c.Name).ToArray());
            Assert.Equal(new[] { "Case 1" }, manager.NotFavoriteCases.Select(c => c.Name).ToArray());

            // The second case is made current before the first is deleted, so the deletion never
            // removes the current case.
            manager.CurrentCase = second;
            manager.Delete(first);
            Assert.Same(second, manager.Cases.Single());
            Assert.Same(second, manager.CurrentCase);
            Assert.Empty(manager.NotFavoriteCases);
        }
    }
}
