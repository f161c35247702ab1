/*
 * The outcome of validation: a list of errors, all errors joined into one string, the first error,
 * and validity.
 */
using System.Collections.Generic;

namespace SydeNo.Validation
{
    public interface IValidationResult
    {
        List<string> Errors { get; }
        string AllErrorsInOne { get; }
        string FirstError { get; }
        bool IsValid { get; }
    }
}
