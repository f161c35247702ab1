/*
 * An observable property that can be locked, with a command that inverts the lock state and a
 * string for the lock image.
 */
using GalaSoft.MvvmLight.Command;
using System;

namespace SydeNo.ObservableObjects
{
    public interface ILockableObservableProperty<T> : IObservableProperty<T> where T : IComparable
    {
        RelayCommand InvertLockCommand { get; }
        Boolean IsLocked { get; set; }
        String LockImage { get; }
    }
}
