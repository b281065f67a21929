using System.Drawing;
