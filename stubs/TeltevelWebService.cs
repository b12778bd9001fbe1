// Stand-in for the activation and payment web service (TeltevelWebService). It is a licence server and a
// billing service that is not on this machine: every call is refused and answers null (not activated, unpaid).
using System.Collections.Generic;

namespace TeltevelWebService
{
    public class ArrayOfAnyType : List<object>
    {
    }

    public class PaymentSoapClient
    {
        public string ActivateBySerial(ArrayOfAnyType Input) { return null; }
        public string CheckActivation(ArrayOfAnyType Input) { return null; }
        public string CheckPayment(ArrayOfAnyType Input) { return null; }
        public string AddOrder(ArrayOfAnyType Input) { return null; }
        public string GetProductInfo(ArrayOfAnyType Input) { return null; }
    }
}
