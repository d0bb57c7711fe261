/*
 * Internal contract with one void method that takes a customer name, a GeoLocation, a serial
 * number and an email.
 */
using Privevex.Noah.Public.Model;

namespace NoahServerCloudProvisioning
{
    internal interface INoahServerCloudProvisioning
    {
        void ProvisionRemoteHost(string customerName, GeoLocation location, string noahSerialNumber, string email);
    }
}
