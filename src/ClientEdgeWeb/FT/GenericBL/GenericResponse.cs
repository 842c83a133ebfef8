using System.Data;

namespace FT.GenericBL
{
    /// <summary>
    /// The answer of a business-layer call: its data and whether it succeeded
    /// </summary>
    public class GenericResponse
    {
        /// <summary>
        /// Null when the query failed.
        /// </summary>
        public DataSet ResponseDataset { get; set; }
        /// <summary>
        /// False until a call sets it.
        /// </summary>
        public bool ResponseStatus { get; set; }
    }
}
