/*
 * Plain string holders: a property–value pair and a single value.
 */
namespace PopRecon
{
    class SummaryItem{
        public string Property { get; set; }
        public string Value { get; set; }
    }

    class SingleDataItem
    {
        public string Value { get; set; }
    }
}
