/*
 * Envelope of API replies: statusCode as text plus a typed result.
 */
namespace BusinessEntity
{
    public class ResponseGenericModule
    {
        public class Responese<T>
        {
            public string statusCode;
            public T result;
        }
    }
}
