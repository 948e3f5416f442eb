// Stand-in for the Firebase Analytics SDK: events, user property and user id are printed, one line each.
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Firebase.Analytics
{
    public class Parameter
    {
        internal readonly string Text;

        public Parameter(string name, string value)
        {
            Text = name + "=" + value;
        }

        public Parameter(string name, double value)
        {
            Text = name + "=" + value.ToString(CultureInfo.InvariantCulture);
        }
    }

    public static class FirebaseAnalytics
    {
        public const string EventAddPaymentInfo = "add_payment_info";
        public const string EventLogin = "login";
        public const string EventSignUp = "sign_up";
        public const string ParameterCurrency = "currency";
        public const string ParameterTransactionId = "transaction_id";
        public const string ParameterValue = "value";
        public const string UserPropertySignUpMethod = "sign_up_method";

        private static bool _enabled = true;

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            _enabled = enabled;
        }

        public static void SetUserProperty(string name, string value)
        {
            Print("user property " + name + "=" + value);
        }

        public static void SetUserId(string id)
        {
            Print("user id " + id);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            LogEvent(name, new Parameter(parameterName, parameterValue));
        }

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            string list = string.Join(", ", parameters.Select(p => p.Text));
            Print(list.Length == 0 ? name : name + " " + list);
        }

        /// <summary>
        /// Events, user properties and user ids only go to the log in this stub, where the Firebase
        /// SDK sends them on to Analytics.
        /// </summary>
        private static void Print(string line)
        {
            if (_enabled) // nothing is collected while collection is off
                Debug.Log("Analytics: " + line);
        }
    }
}
