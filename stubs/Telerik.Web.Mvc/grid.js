// Stand-in for the client script of Telerik Extensions for ASP.NET MVC's grid, which no registry
// here serves: posts page, size, orderBy, groupBy and filter to the select action and draws the answer.
function grid(o) {
  var table = document.getElementById(o.name), cols = o.columns, page = 1, pages = 1, sort = [], groups = [], filters = {};
  var ops = ['eq', 'ne', 'startswith', 'endswith', 'contains'];
  function esc(v) {
    return String(v == null ? '' : v).replace(/[&<>"']/g, function (c) { return '&#' + c.charCodeAt(0) + ';'; });
  }
  function two(n) { return ('0' + n).slice(-2); }
  function show(v, format) {
    var date = /^\/Date\((-?\d+)\)\/$/.exec(v);
    if (!date || !format) return esc(v);
    var d = new Date(+date[1]), year = d.getUTCFullYear();
    return format.replace(/^\{0:?|\}$/g, '').replace('yyyy', year).replace('yy', two(year))
      .replace('MM', two(d.getUTCMonth() + 1)).replace('dd', two(d.getUTCDate()));
  }
  function column(member) { return cols.filter(function (c) { return c.Member == member; })[0]; }
  function list(descriptors) { return descriptors.map(function (s) { return s.member + '-' + s.dir; }).join('~'); }
  function load() {
    var filter = [], request = new XMLHttpRequest();
    for (var member in filters)
      if (filters[member].value) filter.push(member + '~' + filters[member].op + "~'" + filters[member].value.replace(/'/g, "''") + "'");
    request.open('POST', o.url);
    request.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
    request.onload = function () { if (request.status == 200) draw(JSON.parse(request.responseText)); };
    request.send('page=' + page + '&size=' + o.pageSize + '&orderBy=' + encodeURIComponent(list(sort)) +
      '&groupBy=' + encodeURIComponent(list(groups)) + '&filter=' + encodeURIComponent(filter.join('~and~')));
  }
  function rows(items, depth) {
    return items.map(function (item) {
      if (depth < groups.length) {
        var c = column(groups[depth].member);
        return '<tr><td colspan="' + cols.length + '" style="padding-left:' + depth + 'em"><b>' + esc(c.Title) + ': ' +
          show(item.Key, c.Format) + '</b></td></tr>' + rows(item.Items, depth + 1);
      }
      return '<tr>' + cols.map(function (c) {
        return '<td>' + (c.ClientTemplate ? c.ClientTemplate.replace(/<#=\s*(\w+)\s*#>/g, function (m, member) { return esc(item[member]); })
          : show(item[c.Member], c.Format)) + '</td>';
      }).join('') + '</tr>';
    }).join('');
  }
  function draw(result) {
    var html = '';
    pages = Math.max(1, Math.ceil(result.Total / o.pageSize));
    if (o.groupable) html += '<tr><td colspan="' + cols.length + '">Group by: ' + cols.filter(function (c) { return c.Groupable; }).map(function (c) {
      return '<button data-group="' + c.Member + '">' + (groups.some(function (d) { return d.member == c.Member; }) ? '&#10003; ' : '') + esc(c.Title) + '</button>';
    }).join(' ') + '</td></tr>';
    html += '<tr>' + cols.map(function (c, i) {
      var s = sort[0] && sort[0].column == i ? (sort[0].dir == 'asc' ? ' &#9650;' : ' &#9660;') : '';
      return '<th data-sort="' + i + '">' + esc(c.Title) + s + '</th>';
    }).join('') + '</tr>';
    if (o.filterable) html += '<tr>' + cols.map(function (c) {
      var f = filters[c.Member] || { op: 'eq', value: '' };
      return '<td>' + (c.Filterable ? '<select data-filter="' + c.Member + '">' + ops.map(function (op) {
        return '<option' + (op == f.op ? ' selected' : '') + '>' + op + '</option>';
      }).join('') + '</select><input data-filter="' + c.Member + '" value="' + esc(f.value) + '">' : '') + '</td>';
    }).join('') + '</tr>';
    html += rows(result.Data, 0);
    if (o.pageable) html += '<tr><td colspan="' + cols.length + '"><button data-page="-1">&lt;</button> page ' + page +
      ' of ' + pages + ' <button data-page="1">&gt;</button></td></tr>';
    table.innerHTML = html;
  }
  table.onclick = function (e) {
    var data = e.target.dataset, c = cols[data.sort], g = data.group, step = +data.page;
    if (c && o.sortable) {
      var dir = !sort[0] || sort[0].column != data.sort ? 'asc' : sort[0].dir == 'asc' ? 'desc' : null;
      sort = dir ? [{ column: data.sort, member: c.Member, dir: dir }] : [];
    } else if (g) {
      var kept = groups.filter(function (d) { return d.member != g; });
      groups = kept.length < groups.length ? kept : groups.concat([{ member: g, dir: 'asc' }]);
      page = 1;
    } else if (step && page + step >= 1 && page + step <= pages) {
      page += step;
    } else return;
    load();
  };
  table.onchange = function (e) {
    var member = e.target.dataset.filter;
    if (!member) return;
    var f = filters[member] = filters[member] || { op: 'eq', value: '' };
    f[e.target.tagName == 'SELECT' ? 'op' : 'value'] = e.target.value;
    page = 1;
    load();
  };
  draw({ Data: [], Total: o.total });
  load();
}
