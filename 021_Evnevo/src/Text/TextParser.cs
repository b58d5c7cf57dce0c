/*
 * Contract each line parser implements: one raw line in, its list of item strings out.
 */
using System.Collections.Generic;

namespace Evnevo.Text
{
	interface TextParser
	{
		List<string> parse(string s);
	}
}
