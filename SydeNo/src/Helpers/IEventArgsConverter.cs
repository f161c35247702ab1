/*
 * Converts an event argument value, using an optional parameter.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq.Expressions;
using System.Reflection.Emit;

namespace SydeNo.Helpers
{
    public interface IEventArgsConverter
    {
        object Convert(object value, object parameter);
    }
}
