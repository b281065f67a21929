namespace Norvivex.Creator.Net.Dante
{
    public static class DanteStringExtensions
    {
        /// <summary>
        /// A domain UUID as the Dante helper takes it: without the curly brackets.
        /// </summary>
        public static string ReplaceBracketsToEmpty(this string value)
        {
            return value == null ? null : value.Replace("{", string.Empty).Replace("}", string.Empty);
        }
    }
}
