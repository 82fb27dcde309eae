/*
 * Event data for one code read by a reader: when it happened, any related card and parameters, and
 * the subscribe result for the code. The failing variant also carries the exception.
 */
using ZENVEREN.Classes.Data;
using ZENVEREN.Classes.Midelin;
using System;

namespace ZENVEREN.ConfigEPTE.Readers {
    public class ReadCodeEventArgs : EventArgs {

        private StringParameterList parameters;
        private DataTransfer.Classes.Data.SubscribeCodeOperationResultType subscribeResult;
        public IReader Reader { get; set; }
        public string Code { get; set; }
        /// <summary>
        /// Defaults to the moment the args object is constructed, unless the code raising the event
        /// sets it.
        /// </summary>
        private DateTime readTime = DateTime.Now;
        public DateTime ReadTime {
            get {
                return readTime;
            }
            set {
                readTime = value;
            }
        }
        public Card Card { get; set; }
        public StringParameterList Parameters {
            get {
                // Created on first access, so callers can add parameters without a null check.
                // Setting null makes the next get create a new empty list.
                if (parameters == null)
                {
                    parameters = new StringParameterList();
                }
                return parameters;
            }
            set {
                parameters = value;
            }
        }
        public DataTransfer.Classes.Data.SubscribeCodeOperationResultType SubscribeResult {
            get {
                return subscribeResult;
            }
            set {
                subscribeResult = value;
            }
        }
    }


    public class ReadCodeFailEventArgs : ReadCodeEventArgs { 
        public Exception Exception { get; set; }
    }
}
