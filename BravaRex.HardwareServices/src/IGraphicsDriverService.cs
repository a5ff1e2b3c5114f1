/*
 * Exposes a single Reset event carrying only standard EventArgs.
 */
using System;

namespace BravaRex.HardwareServices
{
    public interface IGraphicsDriverService
    {
        event EventHandler Reset;
    }
}
