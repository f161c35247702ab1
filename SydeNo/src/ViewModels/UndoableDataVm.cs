using System;
using System.Runtime.CompilerServices;
using MonitoredUndo;
using UnitsNet.Units;

namespace SydeNo.ViewModels
{
    public abstract class UndoableDataVm : UndoRedoVm
    {
        /// <summary>
        /// Compares the formatted new value with the stored one and returns the formatted value
        /// when they differ. The undo entry records the raw newValue, not the formatted one.
        /// </summary>
        protected string StackUndoString(string newValue, string actualValue, string propertyName, Func<string, string> format = null)
        {

            string result = actualValue;

            string newFormatedValue = format == null ? newValue : format(newValue);

            // Example: stored "5" and new " 5" with a trimming format: formatted "5" equals
            // stored, so no entry is recorded and "5" is returned.
            if (actualValue != newFormatedValue)
            {
                DefaultChangeFactory.Current.OnChanging(this,
                                                        propertyName,
                                                        actualValue,
                                                        newValue,
                                                        propertyName + " Changed");

                result = newFormatedValue;
            }

            return result;
        }

        /// <summary>
        /// Equal values never create an undo entry, and the stored instance is returned unchanged.
        /// </summary>
        protected T StackUndo<T>(T newValue, T actualValue, [CallerMemberName] string propertyName = "")
        {

            if (newValue is IComparable newValueAsComparable && newValueAsComparable.CompareTo(actualValue) == 0)
            {
                return actualValue;
            }

            // Reached when newValue is not IComparable, or when CompareTo reports a difference.
            if (actualValue != null && actualValue.Equals(newValue)) return actualValue;
            DefaultChangeFactory.Current.OnChanging(
                this, // The object the data is changing on.
                propertyName, // The name of the property changing.
                actualValue, // The stored value 
                newValue, // The new value.
                propertyName + " Changed"); // the Undo text that displays in the UI.
            
            return newValue;
        }

        /// <summary>
        /// The constraints also admit non-enum structs such as int, so those are rejected here at
        /// run time with ArgumentException.
        /// </summary>
        protected T StackEnumUndo<T>(T newValue, T actualValue, [CallerMemberName] string propertyName = null) where T : struct, IComparable, IFormattable, IConvertible
        {

            if (typeof(T).IsEnum == false) throw new ArgumentException("T must be an enumerated type");

            if (actualValue.CompareTo(newValue) == 0) return actualValue;
            DefaultChangeFactory.Current.OnChanging(
                this, // The object the data is changing on.
                propertyName, // The name of the property changing.
                actualValue, // The stored value 
                newValue, // The new value.
                propertyName + " Changed"); // the Undo text that displays in the UI.

            return newValue;
        }


    }

    /// <summary>
    /// SetDatas swaps the context without recreating the view model. No property change
    /// notification is raised for it.
    /// </summary>
    public abstract class UndoableDataVm<TContext> : UndoableDataVm, IUndoableDataVm<TContext> where TContext : class
    {
        protected TContext _context;

        public UndoableDataVm(TContext context) 
        {
            _context = context;
        }

        public virtual void SetDatas(TContext context)
        {
            _context = context;
        }
    }


}
