/*
 * Holds schedules as a plain list of bytes, starting empty.
 */
using System.Collections.Generic;

public class AINpcCreateScheduleInfo
{
    public List<byte> Schedules = new List<byte>();
}
