using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FunctionTests
{
	static Function Make(string id, params (string, int)[] values)
	{
		var dict = new Dictionary<string, int>();
		foreach (var (k, v) in values) { dict[k] = v; }
		var f = new Function(id, dict);
		f.update();
		return f;
	}

	[Fact]
	public void SumLockAndBoardFollowTheParams()
	{
		var f = Make(FunctionType.sum, ("a", 2), ("b", 3), ("c", 5));
		Assert.True(f.Lock.correct);
		Assert.Equal("2 + 3 = 5", f.board.board.text);
		f.c.change(0);
		f.update();
		Assert.False(f.Lock.correct);
		Assert.Equal("2 + 3 = 6", f.board.board.text);
	}
}
