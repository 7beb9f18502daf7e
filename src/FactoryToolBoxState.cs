/*
 * Updates the toolbox registered under config.ToolBoxName and never creates one: its current
 * config receives the new tools and LBouchonState and is reapplied; returns null if no toolbox has
 * that name.
 */
using UnityEngine;

public class FactoryToolBoxState : IFactory<IConfigurable>
{
    public FactoryToolBoxState()
    { }

	public IConfigurable FindOrInstantiate (IConfig _config)
	{
        ToolBoxConfig config = _config as ToolBoxConfig;

        ToolBox t = ToolBoxMgr.GetToolBox(config.ToolBoxName);
        if (t != null)
        {
            ToolBoxConfig tbConfig = t.GetConfig() as ToolBoxConfig;
            tbConfig = SetTools(tbConfig, config);
            tbConfig.LBouchonState = config.LBouchonState;

            t.Configure(tbConfig);
        }

        return t;
	}

    ToolBoxConfig SetTools(ToolBoxConfig _source, ToolBoxConfig _new)
    {
        // Without MergeTool the old tools are cleared; for example, source [A,B] and new [B,C]
        // give [A,B,C] when merging and [B,C] otherwise, with no duplicates.
        if (!_new.MergeTool)
            _source.LTool.Clear();

        for (int i = 0; i < _new.LTool.Count; i++)
        {
            if (!_source.LTool.Contains(_new.LTool[i]))
                _source.LTool.Add(_new.LTool[i]);
        }

        return _source;
    }
}
