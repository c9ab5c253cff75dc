namespace RVTMappingPDS
{
    /// <summary>
    /// Where a bill code comes from: the bill library (ShowBillForm compares its number with 1) or the
    /// external bills imported from Excel.
    /// </summary>
    public enum EBillType
    {
        PDSBILL_UNKNOWN = 0,
        PDSBILL_ANALYZA = 1,
        PDSBILL_EXTERNAL = 2,
    }
}
