/*
 * Looks up bar types: GetBarTypes lists names, and GetBarTypeByName turns a name into an IBarType.
 */
using ScageBusinessLibrary.SharedCage;
using System.Collections.Generic;

namespace ScageBusinessLibrary.Shared
{
    public interface IBarTypeProvider
    {
        IBarType GetBarTypeByName(string name);

        List<string> GetBarTypes();
    }
}
