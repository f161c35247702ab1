/*
 * A window contract for a view model: a bindable title, button captions and sizes, an open flag,
 * Load taking the Window, Close, optional MessageBoxButton choices and a callback that receives
 * the MessageBoxResult.
 */
using System;
using System.Windows;

namespace ViewModels.Shared;

public interface IHandleWindow
{
	// For XAML binding, it can not be declared as Window
	string Title { get; }

	string OkText { get; }

	string YesText { get; }

	string NoText { get; }

	string CancelText { get; }

	double Width { get; }

	double MinWidth { get; }

	double Height { get; }
		
	double MinHeight { get; }

	bool IsOpened { get; set; }

	void Load(Window window);

	void Close();

	MessageBoxButton? MessageBoxButton
	{
		get;
	}

	Action<MessageBoxResult> CloseActionCallback { get; set; }
}
