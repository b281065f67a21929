/*
 * Plain field-only holder for two integers, a class name, an address string and an ID.
 */
using System;

namespace Norvivex.Creator.View
{
    public class AddPuiParameter
    {
        public int x;
        public int y;
        public String className;
        public String IPAddress;
        public int myID;
    }
}
