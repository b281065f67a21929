/*
 * Keeps one set of mode, test A and test B buttons per input and answers whether a given control
 * is one of them, by reference equality. The constructor fills every slot with an empty set, and
 * the buttons are assigned afterwards.
 */
using System.Linq;
using System.Windows.Forms;

namespace Norvivex.Creator.Nodes.GPIO.Views
{
   internal class GpiControlSet
   {
      public InputControlSet[] InputControls{ get; private set;}

      public GpiControlSet(int controlCount)
      {
         InputControls = new InputControlSet[controlCount];
         for(int i=0; i<controlCount; ++i)
         {
            // Each slot gets an object, but its buttons stay null until set, so a null control
            // matches them.
            InputControls[i] = new InputControlSet();
         }
      }

      public bool IsMode(Control control)  {
         return(InputControls.Any(inputControls => inputControls.Mode==control));
      }

      public bool IsTestA(Control control)  {
         return(InputControls.Any(inputControls => inputControls.TestA==control));
      }

      public bool IsTestB(Control control)  {
         return(InputControls.Any(inputControls => inputControls.TestB==control));
      }

       public int ControlIndexOf(Control control)
       {
           for (var i = 0; i < InputControls.Length; ++i)
           {
               if (InputControls[i].Mode == control)
               {
                   // The index is 1-based: a button in InputControls[0] gives 1, and -1 means no
                   // match.
                   return i + 1;
               }
               if (InputControls[i].TestA == control)
               {
                   return i + 1;
               }
               if (InputControls[i].TestB == control)
               {
                   return i + 1;
               }
           }
           return -1;
       }
   }

   internal class InputControlSet
   {
      public Button Mode { get; set; }
      public Button TestA { get; set; }
      public Button TestB { get; set; }
   }
}
