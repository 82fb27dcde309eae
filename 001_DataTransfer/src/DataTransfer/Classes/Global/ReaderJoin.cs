/*
 * Pairs one source reader identificator with the destination identificator it maps to.
 * ReaderJoinCollection searches these pairs by their source side, compared as text.
 */
namespace DataTransfer.Classes.Global
{
    public class ReaderJoin
    {
        private object  sourceIdentificator;
        private object destinationIdentificator;

        public ReaderJoin(object sourceIdentificator, object destinationIdentificator)
        {
            this.sourceIdentificator = sourceIdentificator;
            this.destinationIdentificator = destinationIdentificator;
        }

        /// <summary>
        /// Reachable only inside the class or through reflection, and leaves both identificators
        /// null.
        /// </summary>
        private ReaderJoin()
        {
        }

        public object SourceIdentificator
        {
            get { return this.sourceIdentificator; }
            set { this.sourceIdentificator = value; }
        }

        public object DestinationIdentificator
        {
            get { return this.destinationIdentificator; }
            set { this.destinationIdentificator = value; }
        }


    }
}
