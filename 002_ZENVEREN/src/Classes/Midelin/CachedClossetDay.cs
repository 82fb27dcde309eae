/*
 * Plain data holder for four nullable values: a day, a finish date and time, a user id and a
 * yes/no answer. Each property reads and writes its backing field directly, and null means the
 * value is not set.
 */
using System;

namespace ZENVEREN.Classes.Midelin {
    public class CachedClossetDay {

        DateTime? dayDate = null;
        public DateTime? DayDate {
            get { return dayDate; }
            set {
                dayDate = value;
            }
        }

        DateTime? finishDateTime = null;
        public DateTime? FinishDateTime {
            get { return finishDateTime; }
            set {
                finishDateTime = value;
            }
        }

        int? userId = null;
        public int? UserId {
            get { return userId; }
            set {
                userId = value;
            }
        }

        bool? answer = null;
        public bool? Answer {
            get { return answer; }
            set {
                answer = value;
            }
        }
        
    }
}
