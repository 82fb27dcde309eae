/*
 * Holds a message collection and hands it to the main window's error triangle display whenever
 * ShowErrorMessages is called.
 */
using ZENVEREN.Classes.Midelin;
using Dalretix.Classes;

namespace ZENVEREN.Classes.Manager 
{
  public  class MessageManager
  {
      public ZENVEREN.ConfigEPTE.Messages.MessageCollection messageCollection = new ConfigEPTE.Messages.MessageCollection();

      public void ShowErrorMessages()
      {
          Manager.MainWindow.ShowErrorTriangel(messageCollection);
      }
  }
}
