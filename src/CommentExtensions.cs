using System.CodeDom;

namespace Laedit.Extensions.CodeDomExtensions
{
	/// <summary>
	/// Extension methods adding comments to the CodeDom graph
	/// </summary>
	public static class CommentExtensions
	{
		/// <summary>
		/// Add the lines as plain comments of the namespace
		/// </summary>
		/// <param name="codeNamespace">The namespace to comment</param>
		/// <param name="lines">The comment lines, empty ones included</param>
		public static void AddComment(this CodeNamespace codeNamespace, params string[] lines)
		{
			foreach (string line in lines)
			{
				codeNamespace.Comments.Add(new CodeCommentStatement(line));
			}
		}
		/// <summary>
		/// Add the lines as documentation comments of the member
		/// </summary>
		/// <param name="member">The member to document</param>
		/// <param name="lines">The documentation lines</param>
		public static void AddDocComment(this CodeTypeMember member, params string[] lines)
		{
			foreach (string line in lines)
			{
				member.Comments.Add(new CodeCommentStatement(line, true));
			}
		}
	}
}
