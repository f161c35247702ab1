/*
 * Lists the bending result views offered for a circular design.
 */
namespace ViewModels.ViewModel.Calculator.Circular
{
    public enum CalculatorCircularDesignBendingResultType
    {
        InteractionDiagram,
        
        SlsStress,
    }
}
