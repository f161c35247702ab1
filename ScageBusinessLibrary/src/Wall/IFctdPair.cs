/*
 * Two read-only ULS pressures; IConcreteDesign extends this contract.
 */
using UnitsNet;

namespace ScageBusinessLibrary.Wall
{
    public interface IFctdPair
    {
        Pressure UlsFctd { get; }

        Pressure UlsAccFctd { get; }
    }
}
