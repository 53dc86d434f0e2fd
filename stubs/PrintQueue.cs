// Stand-in for System.Printing, which Mono does not have: a printer is a device, so the print
// server only lists the printers the system reports, by name.
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Linq;

namespace System.Printing
{
    public class PrintQueue
    {
        private readonly string _name;

        public PrintQueue(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }
    }

    public class LocalPrintServer
    {
        public IList<PrintQueue> GetPrintQueues()
        {
            return PrinterSettings.InstalledPrinters.Cast<string>().Select(name => new PrintQueue(name)).ToList();
        }
    }
}
