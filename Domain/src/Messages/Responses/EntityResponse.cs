/*
 * A service answer that may carry the entity that was asked for.
 */
namespace QuaveRel.Mobile.Domain.Messages.Responses
{
    public class EntityResponse<T> : ServiceResponse
    {
        public EntityResponse()
        {
        }

        public EntityResponse(string errorMessage) : base(errorMessage)
        {
        }

        public EntityResponse(T entity)
        {
            Entity = entity;
        }

        public T Entity { get; }
    }
}
