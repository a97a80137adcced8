/*
 * A typed message carrying a description and a raw form of it; Exception is its only type.
 */
namespace Almero.Mobile.Models
{
    public class GenericMessage
    {
        public GenericMessageType Type { get; set; }
        public string Description { get; set; }
        public string RawDescription { get; set; }
    }

    public enum GenericMessageType
    {
        Exception
    }
}
