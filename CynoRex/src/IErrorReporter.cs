/*
 * Contract for anything that accepts an error message string for reporting.
 */
using CynoRex;

namespace CynoRex
{
    public interface IErrorReporter
    {
        void ReportError(string error);
    }
}
