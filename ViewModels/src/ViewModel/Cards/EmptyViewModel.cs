/*
 * Placeholder card with no file, appended to the end of every column on layout restore.
 */
namespace ViewModels.ViewModel.Cards
{
	public class EmptyViewModel : CardViewModel
	{
		public EmptyViewModel() : base(null)
		{
		}

		public object UndoRootValue { get; set; } = 2;
	}
}
