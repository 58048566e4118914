/*
 * Wraps parallel year, total and aged arrays into a list of records that a grid can bind to.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace PopRecon {
    public class AuxAgingData {
        public List<AuxAgingDataRecord> Records { get; private set; }
        public AuxAgingData(int[] years, int[] totals, int[] numAged) {
            Records = new List<AuxAgingDataRecord>();
            // The loop runs over years.Length, so totals and numAged must be at least as long or
            // indexing throws.
            for (var record = 0; record < years.Length; record++) {
                Records.Add(new AuxAgingDataRecord(years[record], totals[record], numAged[record]));
            }
        }
    }
}
