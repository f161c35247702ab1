/*
 * Lists the level reference choices for a project, including a personalized one.
 */
namespace ScageBusinessLibrary.Options;

public enum EnumLandmark
{
    Ngf,
    Nvp,
    Ngm,
    Cmg,
    Ref,
    Personnalized
}
