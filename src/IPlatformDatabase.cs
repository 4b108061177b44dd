using System.Collections;

namespace Agilent.SA.PlatformDatabase
{
    /// <summary>
    /// Contains instrument-specific constants and settings that apply to the platform type for an instrument.
    /// Models of the same platform will generally share an instance of the platform database.
    /// </summary>
    public interface IPlatformDatabase
    {
        /// <summary>
        /// Data is contained in a hash table.
        /// For example of how to add a value via derived class implementing this interface:
        /// Items["ValueArray"] = new double[] {0.1, 0.2, 0.3}.
        /// Expecting keys derived from SA enums.
        /// </summary>
        object this[string name] { get; set; }

        /// <summary>
        /// Read-only table contains all Platform Database constants in a single object.
        /// </summary>
        Hashtable Items { get; }

        /// <summary>
        /// Used by derived class to update platform database entries, etc.
        /// </summary>
        void Update();

    }
}
