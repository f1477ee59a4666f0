namespace Wellatix.Klex.Client
{
    /// <summary>
    /// An action that runs the given method.
    /// </summary>
    internal class GenericAction : ActionBase
    {
        private readonly ExecuteMethod method;

        public GenericAction(ExecuteMethod method)
        {
            this.method = method;
        }

        protected override void OnActionExecuted(object data)
        {
            method(data);
            base.OnActionExecuted(data);
        }
    }
}
