namespace ZalneZa.Common.Console.Arguments.Database {

    //Length of time (in seconds) to wait for a connection to the server before terminating the attempt and generating an error. 
    public class ConnectTimeoutArg : IntegerArgument {
        public static readonly ArgId ID = ArgId.Create("connect-timeout");
        private static readonly string[] LongNamesImpl = { "db-timeout" };

        protected override System.Collections.Generic.IEnumerable<string> LongNames {
            get { return LongNamesImpl; }
        }

        protected override string DefaultValue {
            // The default of 15 seconds passes the positive-value check below.
            get { return "15"; }
        }

        protected override bool IsValueValid(string value) {
            var res = false;
            int num;
            if(int.TryParse(value, out num)) {
                // Only positive whole seconds pass. 0, negatives, text and numbers outside int
                // range are rejected.
                res = num > 0;
            }
            return res;
        }

        public override string HelpDescription {
            get {
                return @"Length of time (in seconds) to wait for a connection to the server before terminating the attempt and generating an error";
            }
        }
    }
}
