/*
 * Tests that MessageCollection merges messages of one ErrorType into a single entry. The entry
 * counts every add and keeps each distinct text with its own count, and DeleteMessages removes the
 * entry by type.
 */
using System.Diagnostics;
using Xunit;
using ZENVEREN.ConfigEPTE.Messages;

namespace EPTE.Tests.ZENVEREN
{
    public class MessageCollectionTests
    {
        [Fact]
        public void MessagesOfOneTypeMergeAndAreDeletedByType()
        {
            MessageCollection messages = new MessageCollection();
            messages.AddMessage(new Message("Snímač neodpovedá.", TraceEventType.Error, ErrorType.LoadReader, null));
            messages.AddMessage(new Message("Snímač neodpovedá.", TraceEventType.Error, ErrorType.LoadReader, null));
            messages.AddMessage(new Message("Iný snímač.", TraceEventType.Error, ErrorType.LoadReader, null));
            messages.AddMessage(new Message("Databáza chýba.", TraceEventType.Critical, ErrorType.LocalConnection, null));

            // Four adds give two entries: three reader messages become one entry (two texts, the
            // first added twice), plus one connection message.
            Assert.Equal(2, messages.Count);
            Message reader = messages[0];
            Assert.Equal(3, reader.Count);
            Assert.Equal(2, reader.TextCollection.Count);
            Assert.Equal(2, reader.TextCollection[0].Count);

            messages.DeleteMessages(ErrorType.LoadReader);
            Assert.Single(messages);
            Assert.Equal(ErrorType.LocalConnection, messages[0].ErrorType);
        }
    }
}
