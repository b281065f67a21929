using System;

namespace Norvivex.Creator.Net
{
    /// <summary>
    /// The kind of party in a message address (Address: four digits of type, four of ID): the
    /// designer itself or a kind of device, as the scan reports it.
    /// </summary>
    public enum TargetType
    {
        UNKNOWN = 0,
        CREATOR = 1,
        ESP = 2,
        ESP2 = 3,
        ESP88F = 4,
        EX1280C = 5,
        IN1280 = 6,
        IN12AE = 7,
        IN440C = 8,
        DUPLO = 9,
        CC1D = 10,
        CC2D = 11,
        CC3D = 12,
        GONZO8x8 = 13,
        GONZO4x4 = 14,
        PM8250 = 15,
        PM8250N = 16,
        PM4250 = 17,
        PM4250N = 18,
        PS404D = 19,
        PS604D = 20,
        PSX1204D = 21,
        PSX2404D = 22,
        PSX4804D = 23,
        EXUC = 24,
        EXUHDRX = 25,
        NC2000A = 26,
        NC2000ACC = 27,
        NC1200ACC = 28,
    }
}
