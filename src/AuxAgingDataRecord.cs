namespace PopRecon
{
    /// <summary>
    /// Stores a record of aging data.
    /// </summary>
    public class AuxAgingDataRecord
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="year">Year in which aging data was collected.</param>
        /// <param name="total">Total number of animals in the year.</param>
        /// <param name="numAged">Total number of animals aged in a particular year.</param>
        public AuxAgingDataRecord(int year, int total, int numAged)
        {
            // The setters are private, so these values cannot change after construction.
            Year = year;
            Total = total;
            NumAged = numAged;
        }

        /// <summary>
        /// Year in which aging data was collected.
        /// </summary>
        public int Year { get; private set; }

        /// <summary>
        /// Total number of animals in the year.
        /// </summary>
        public int Total { get; private set; }

        /// <summary>
        /// Total number of animals aged in the year.
        /// </summary>
        public int NumAged { get; private set; }
    }
}
