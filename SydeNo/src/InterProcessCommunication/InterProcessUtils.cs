using System;
using System.Collections.Generic;
using System.IO;

namespace SydeNo.InterProcessCommunication;

/// <summary>
/// Utils to communicate with the other program
/// </summary>
public static class InterProcessUtils
{
	/// <summary>
	/// Transform a list of values to a byte array for InterProcessCommunication
	/// </summary>
	/// <param name="list">The list to transform</param>
	/// <returns>An array of bytes</returns>
	public static byte[] GetSmallMessage(List<ValueType> list)
	{
		var memoryStream = new MemoryStream();
		using ( var binWriter = new BinaryWriter( memoryStream ) )
		{
			foreach ( var obj in list )
			{
				// Only int (4 bytes) and double (8 bytes) are written, little-endian by
				// BinaryWriter. Other value types are skipped silently, so the reader must expect
				// the same sequence of types.
				switch ( obj )
				{
					case int integerNum:
					{
						binWriter.Write( integerNum );
						break;
					}
					case double doubleNum:
					{
						binWriter.Write( doubleNum );
						break;
					}
					default:
					{
						break;
					}
				}
			}
		}

		// ToArray still works after the writer has closed the stream.
		return memoryStream.ToArray();
	}
}
