/*
 * Lists the three result categories shown for a circular design.
 */
namespace ViewModels.ViewModel.Calculator.Circular
{
    public enum CalculatorCircularDesignResultType
    {
        Bending,

        Shear,

        CrackOpening,
    }
}
