/*
 * Names the two program sources a project can come from.
 */
namespace ScageBusinessLibrary.Options;

public enum ProgramSource
{
    Rido,
    KRea
}
